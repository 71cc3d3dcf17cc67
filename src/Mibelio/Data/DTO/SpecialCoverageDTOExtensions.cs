/*
 * Maps a special-coverage story to its DTO, turning each of three flags into a presence marker:
 * true sets an EmptyType and false leaves the property null. For example, a story with only
 * FamilyMember true gives one marker and two nulls.
 */
using Kle.Xsd.V1;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class SpecialCoverageDTOExtensions
    {
        public static SpecialCoverageType ToDTO(this SpecialCoverageStory self)
        {
            return new SpecialCoverageType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                FamilyMember = self.FamilyMember ? new EmptyType() : null,
                NegotiatedInsurance = self.NegotiatedInsurance ? new EmptyType() : null,
                OptionalEnterpriserInsurance = self.OptionalEnterpriserInsurance ? new EmptyType() : null
            };
        }
    }
}
