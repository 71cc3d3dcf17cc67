/*
 * Base class for received stories. It stores the identity fields that the subclass constructor
 * supplies and names the story after its StoryType enum value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace Mibelio.Data.Stories
{
    public abstract class ReceivedStory : IReceivedStory
    {
        public Guid Id { get; set; }
        /// <summary>
        /// StoryID is a string here, whereas SentStory uses a Guid, and Id is a separate Guid key.
        /// </summary>
        public string StoryID { get; set; }
        public DateTime Creation { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public StoryType StoryType { get; set; }

        public ReceivedStory(
            Guid id,
            string storyId,
            DateTime creation,
            StoryType storyType)
        {
            Id = id;
            StoryID = storyId;
            Creation = creation;
            StoryType = storyType;
        }

        public string GetStoryName()
        {
            return StoryType.ToString();
        }
    }
}
