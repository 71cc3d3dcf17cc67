/*
 * Holds three independent special-coverage flags: family member, negotiated insurance and optional
 * enterpriser insurance. Any combination can be set, and ToDTO maps the story through
 * SpecialCoverageDTOExtensions.
 */
using System;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class SpecialCoverageStory : SentStory
    {
        public bool FamilyMember;
        public bool NegotiatedInsurance;
        public bool OptionalEnterpriserInsurance;
        public SpecialCoverageStory(Guid storyId, DateTime creation,
            bool familyMember, bool negotiatedInsurance, bool optionalEnterpriserInsurance)
            : base(storyId, creation, StoryType.SpecialCoverage)
        {
            this.FamilyMember = familyMember;
            this.NegotiatedInsurance = negotiatedInsurance;
            this.OptionalEnterpriserInsurance = optionalEnterpriserInsurance;
        }

        public Kle.Xsd.V1.SpecialCoverageType ToDTO() => SpecialCoverageDTOExtensions.ToDTO(this);
    }

}
