/*
 * Wraps a received dialog message response under the IReceivedStory contract. Each instance gets a
 * new random Id and a StoryType fixed to DialogMessage.
 */
using System;
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.Stories;

namespace Mibelio.Data.Stories
{
    public class DialogMessageReceived : IReceivedStory
    {
        public Guid Id { get; set; }

        public readonly DialogMessageType Response;
        public readonly DialogMessageParameter Parameter;

        [JsonConverter(typeof(StringEnumConverter))]
        public StoryType StoryType { get; set; }

        public string StoryID { get; set; }

        /// <summary>
        /// Returns the DialogMessage name directly instead of reading the settable StoryType
        /// property, so the name stays fixed even if StoryType is later changed.
        /// </summary>
        public string GetStoryName()
        {
            return StoryType.DialogMessage.ToString();
        }

        public DateTime Creation { get; set; }

        public DialogMessageReceived(string storyId, DateTime creationTime, DialogMessageType response)
        {
            Id = Guid.NewGuid();
            StoryType = StoryType.DialogMessage;
            StoryID = storyId;
            Creation = creationTime;
            Response = response;
        }
    }
}
