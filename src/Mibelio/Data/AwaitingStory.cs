/*
 * Records a story type that is awaited until an expiry time; the type is serialized as its enum
 * name, and equality compares the type alone, ignoring Expire.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.Stories;

namespace Mibelio.Data
{
    public class AwaitingStory : IEquatable<AwaitingStory>
    {
        public DateTime Expire;

        [JsonConverter(typeof(StringEnumConverter))]
        public StoryType StoryType;

        public AwaitingStory(DateTime expire, StoryType storyType)
        {
            Expire = expire;
            StoryType = storyType;
        }

        public bool Equals(AwaitingStory other)
        {
            return StoryType == other.StoryType;
        }
    }
}
