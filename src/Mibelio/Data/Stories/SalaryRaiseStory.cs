/*
 * Reports a salary change as of ValidAsOf, with the present salary, a list of manual salary
 * additions and a new person id. ToDTO delegates the mapping to SalaryRaiseStoryDTOExtensions.
 */
using System;
using System.Collections.Generic;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class SalaryRaiseStory : SentStory
    {
        public System.DateTime ValidAsOf;
        public PresentSalary Present;
        public IEnumerable<SalaryKind> ManualAdditions;
        public Guid NewPersonId;

        public SalaryRaiseStory(Guid storyId, DateTime creation, System.DateTime validAsOf, PresentSalary present, IEnumerable<SalaryKind> manualAdditions, Guid newPersonId)
            : base(storyId, creation, StoryType.SalaryRaise)
        {
            this.ValidAsOf = validAsOf;
            this.Present = present;
            this.ManualAdditions = manualAdditions;
            this.NewPersonId = newPersonId;
        }

        public Kle.Xsd.V1.SalaryRaiseType ToDTO() => SalaryRaiseStoryDTOExtensions.ToDTO(this);
    }

}
