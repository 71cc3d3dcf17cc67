/*
 * Builds a covered daily allowance story from its DTO under a newly generated Guid. ValidAsOf is
 * handed to ToNullable together with its Specified flag.
 */
using System;
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
	public static class CoveredDailyAllowanceStoryDTOExtensions
	{
		public static CoveredDailyAllowanceStory FromDTO(this CoveredDailyAllowanceType self) => new CoveredDailyAllowanceStory(Guid.NewGuid(), self.StoryID, self.Creation)
		{
			Description = self.Description,
			Allowance = self.Allowance,
			ValidAsOf = self.ValidAsOf.ToNullable(self.ValidAsOfSpecified)
		};
	}
}
