/*
 * A received story of type CoveredDailyAllowance. The constructor sets only the base identity, so
 * Allowance, ValidAsOf and Description must be assigned afterwards.
 */
using System;

namespace Mibelio.Data.Stories
{
    public class CoveredDailyAllowanceStory : ReceivedStory
    {
        public Decimal Allowance;

        public DateTime? ValidAsOf;
        public string Description;

        public CoveredDailyAllowanceStory(Guid id, string storyId, DateTime creation)
            : base(id, storyId, creation, StoryType.CoveredDailyAllowance)
        {
        }
    }
}
