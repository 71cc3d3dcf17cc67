/*
 * Maps a special-code story to its DTO, copying the creation time, the story ID as a string and
 * the code unchanged.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class SpecialCodeStoryDTOExtensions
    {
        public static SpecialCodeType ToDTO(this SpecialCodeStory self)
        {
            return new SpecialCodeType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                Code = self.Code
            };
        }
    }
}
