/*
 * Base class for outgoing stories, holding the story ID, creation time and story type that all
 * sent story classes share.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Mibelio.Data.Stories
{
    public abstract class SentStory : ISentStory
    {
        public Guid StoryID { get; set; }

        public DateTime Creation { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public StoryType StoryType { get; set; }

        public SentStory(
            Guid storyId,
            DateTime creation,
            StoryType storyType)
        {
            // A default Guid or DateTime means the value was not supplied, so a new Guid or the
            // local current time is substituted and every sent story gets an ID and a timestamp.
            StoryID = storyId != default(Guid) ? storyId : Guid.NewGuid();

            Creation = creation != default(DateTime) ? creation : DateTime.Now;

            StoryType = storyType;
        }

        public virtual string GetStoryName()
        {
            return StoryType.ToString();
        }
    }
}
