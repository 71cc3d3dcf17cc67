/*
 * Maps a short-time-work story onto the shared yes/no story DTO, copying identity, creation time
 * and the Valid flag.
 */
using Kle.Xsd.V1;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class ShortTimeWorkStoryDTOExtensions
    {
        public static BooleanStoryType ToDTO(this ShortTimeWorkStory self)
        {
            return new BooleanStoryType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                Valid = self.Valid
            };
        }
    }
}
