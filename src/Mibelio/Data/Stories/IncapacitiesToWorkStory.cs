/*
 * Reports a person's incapacity to work as a list of periods, each with a start date, a percentage
 * and a ValidTo end condition. NoIncapacityToWork is a nullable flag stating that there is none.
 * ToDTO hands the message mapping to IncapacitiesToWorkStoryDTOExtensions.
 */
using System;
using System.Collections.Generic;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class IncapacitiesToWorkStory : SentStory
    {
        public IEnumerable<IncapacityToWork> IncapacitiesToWork;
        public bool? NoIncapacityToWork;

        public IncapacitiesToWorkStory(Guid storyId, DateTime creation, IEnumerable<IncapacityToWork> incapacitiesToWork, bool? noIncapacityToWork)
            : base(storyId, creation, StoryType.IncapacitiesToWork)
        {
            this.IncapacitiesToWork = incapacitiesToWork;
            this.NoIncapacityToWork = noIncapacityToWork;
        }

        public Kle.Xsd.V1.IncapacitiesToWorkType ToDTO() => IncapacitiesToWorkStoryDTOExtensions.ToDTO(this);
    }

    /// <summary>
    /// Cannot change once built, because all three fields are readonly.
    /// </summary>
    public class IncapacityToWork
    {
        public readonly System.DateTime EffectiveFrom;
        public readonly decimal Percentage;
        public readonly ValidTo Valid;

        public IncapacityToWork(System.DateTime effectiveFrom, decimal percentage, ValidTo valid)
        {
            this.EffectiveFrom = effectiveFrom;
            this.Percentage = percentage;
            this.Valid = valid;
        }
    }

    /// <summary>
    /// Holds the end condition of an incapacity period. Every field is nullable, so the end date,
    /// the date of full return to work and the Unknown flag can each be left unset.
    /// </summary>
    public class ValidTo
    {
        public System.DateTime? To;
        public System.DateTime? TakeWorkUpFullyDate;
        public bool? Unknown;

        public ValidTo(System.DateTime? to, System.DateTime? takeWorkUpFullyDate, bool? unknown)
        {
            this.To = to;
            this.TakeWorkUpFullyDate = takeWorkUpFullyDate;
            this.Unknown = unknown;
        }
    }

}
