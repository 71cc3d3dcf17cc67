/*
 * Maps an attachment story to its DTO; the story supplies name, content type and identity, while
 * the file bytes come from the caller's data argument and are assigned as passed.
 */
using Kle.Xsd.V1;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class AttachmentStoryDTOExtensions
    {
        public static AttachmentType ToDTO(this AttachmentStory self, byte[] data)
        {
            return new AttachmentType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                ContentType = self.ContentType,
                Data = data,
                Filename = self.Filename
            };
        }
    }
}
