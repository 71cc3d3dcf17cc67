/*
 * Wraps a received process-control response under the IReceivedStory contract. Each instance gets
 * a new random Id and a StoryType fixed to ProcessCtrl, and the response is stored as given.
 */
using System;
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.Stories;

namespace Mibelio.Data.Stories
{
    public class ProcessCtrlReceived : IReceivedStory
    {
        /// <summary>
        /// Unlike DialogMessageReceived.Response, this field is not readonly, so it can be replaced
        /// after construction.
        /// </summary>
        public ProcessCtrlResponseType Response;

        public Guid Id { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public StoryType StoryType { get; set; }

        public string StoryID { get; set; }

        public DateTime Creation { get; set; }

        public ProcessCtrlReceived(string storyId, DateTime creationTime, ProcessCtrlResponseType response)
        {
            Id = Guid.NewGuid();
            StoryType = StoryType.ProcessCtrl;
            StoryID = storyId;
            Creation = creationTime;
            Response = response;
        }
    }
}
