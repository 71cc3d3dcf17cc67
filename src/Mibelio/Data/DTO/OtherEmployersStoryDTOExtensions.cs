/*
 * Maps an other-employers story onto the shared yes/no story DTO, copying identity, creation time
 * and the Valid flag unchanged.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class OtherEmployersStoryDTOExtensions
    {
        public static BooleanStoryType ToDTO(this OtherEmployersStory self)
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
