/*
 * Sets up request and response pairing for consumer messages, and converts them to and from
 * Proto.Message envelopes that carry JSON text. The base options get ConsumerMessage.Match unless
 * a custom matcher is passed. The other predicates pass through unchanged. Both Convert overloads
 * use the same JsonSettings, so a message written by one reads back through the other.
 */
using System;
using Alririo;
using Alririo.Json;
using Alririo.Reactive.Linq;
using Protos = Quanotra.Swissdec.Consumer.Proto;

namespace Quanotra.Swissdec.Consumer
{
    using static JsonDomainSettingsMixins;

    public class ConsumerMessageAdapter : BundlerOptions<IConsumerMessage, IConsumerMessage>,
        IConsumerMessageAdapter
    {
        public JsonDomainSettings JsonSettings { get; }

        public ConsumerMessageAdapter(
            JsonDomainSettings jsonSettings,
            Func<IConsumerMessage, IConsumerMessage, bool>? match = default,
            Func<IConsumerMessage, IConsumerMessage, bool>? matchCompletion = default,
            Func<IConsumerMessage, bool>? isInputEvent = default,
            Func<IConsumerMessage, bool>? isOutputEvent = default)
            : base(match ?? ConsumerMessage.Match, matchCompletion, isInputEvent, isOutputEvent)
        {
            this.JsonSettings = jsonSettings;
        }

        public Protos.Message Convert(IConsumerMessage value) => new Protos.Message
        {
            Content = value.ToJson(this.JsonSettings)
        };

        /// <summary>
        /// Reads the JSON as the interface type, so the concrete message type must be recoverable
        /// from the JSON under JsonSettings.
        /// </summary>
        public IConsumerMessage Convert(Protos.Message value) => value.Content.FromJson<IConsumerMessage>(this.JsonSettings);
    }
}
