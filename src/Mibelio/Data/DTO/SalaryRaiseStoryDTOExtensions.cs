/*
 * Maps a salary-raise story to its DTO. The current salary goes through its own mapper, and manual
 * additions are mapped one by one in order, or left null when the story has none.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.CS;
using Mibelio.Data.Stories;
using System.Linq;

namespace Mibelio.Data.DTO
{
    public static class SalaryRaiseStoryDTOExtensions
    {
        public static SalaryRaiseType ToDTO(this SalaryRaiseStory self)
        {
            return new SalaryRaiseType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                ValidAsOf = self.ValidAsOf,
                Present = self.Present.ToDTO(),
                ManualAdditions = self.ManualAdditions?.Select(addition => addition.ToDTO()).ToArray()
            };
        }
    }
}
