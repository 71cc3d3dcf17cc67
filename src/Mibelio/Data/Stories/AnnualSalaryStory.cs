/*
 * Pairs an annual salary value with an AnnualSalaryChoice flag in a sent story of type
 * AnnualSalary, and converts it to the KLE AnnualSalaryType through
 * AnnualSalaryStoryDTOExtensions.
 */
using System;
using Mibelio.Domains.Salaires;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class AnnualSalaryStory : SentStory
    {
        public AnnualSalaryChoice AnnualSalaryType;
        public AnnualSalary AnnualSalary;

        public AnnualSalaryStory(Guid storyId, DateTime creation, AnnualSalaryChoice annualSalaryType, AnnualSalary annualSalary)
            : base(storyId, creation, global::Mibelio.Data.Stories.StoryType.AnnualSalary)
        {
            AnnualSalaryType = annualSalaryType;
            AnnualSalary = annualSalary;
        }

        /// <summary>
        /// The return type is fully qualified because Kle.Xsd.V1 is not imported in this file.
        /// </summary>
        public Kle.Xsd.V1.AnnualSalaryType ToDTO()
        {
            return AnnualSalaryStoryDTOExtensions.ToDTO(this);
        }
    }
}
