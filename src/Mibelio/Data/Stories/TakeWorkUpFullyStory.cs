/*
 * Describes a return to full work. TakeWorkUpFullyType picks the kind of statement, while the
 * expected incapacity and the two dates are nullable and can be left unset. ToDTO maps the story
 * through TakeWorkUpFullyStoryDTOExtensions.
 */
using System;
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class TakeWorkUpFullyStory : SentStory
    {
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ItemChoiceType2 TakeWorkUpFullyType;
        /// <summary>
        /// StringEnumConverter also handles the nullable enum, writing either its name or null.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ExpectedIncapacityToWorkType? ExpectedIncapacityToWork;
        public System.DateTime? TakeWorkUpFullyDate;
        public System.DateTime? ExpectedLastDayOfIncapacityToWork;

        public TakeWorkUpFullyStory(Guid storyId, DateTime creation, ItemChoiceType2 takeWorkUpFullyType,
            ExpectedIncapacityToWorkType? expectedIncapacityToWork, DateTime? takeWorkUpFullyDate, DateTime? expectedLastDayOfIncapacityToWork) : base(
            storyId,
            creation, StoryType.TakeWorkUpFully)
        {
            this.TakeWorkUpFullyType = takeWorkUpFullyType;
            this.ExpectedIncapacityToWork = expectedIncapacityToWork;
            this.TakeWorkUpFullyDate = takeWorkUpFullyDate;
            this.ExpectedLastDayOfIncapacityToWork = expectedLastDayOfIncapacityToWork;
        }

        public Kle.Xsd.V1.TakeWorkUpFullyType ToDTO() => TakeWorkUpFullyStoryDTOExtensions.ToDTO(this);
    }

}
