/*
 * Converts an absences story into its schema DTO, turning each absence into its hours and a
 * from/until period. The story ID is written as a string, and the hours pass through Round.
 */
using Kle.Xsd.V1;
using Mibelio.Data.Stories;
using System.Linq;
using Mibelio.Base;

namespace Mibelio.Data.DTO
{
	public static class AbsencesStoryDTOExtensions
    {
        public static AbsencesType ToDTO(this AbsencesStory self) => new AbsencesType
        {
            StoryID = self.StoryID.ToString(),
            Creation = self.Creation,
            Absence = self.Absences.Select(a => a.ToDTO()).ToArray()
        };

        private static AbsenceType ToDTO(this Absence self) => new AbsenceType
        {
            Hours = self.Hours.Round(),
            Period = new TimePeriodType { from = self.From, until = self.Until }
        };
    }
}
