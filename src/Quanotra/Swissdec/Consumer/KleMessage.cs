/*
 * Wraps a payload as a consumer message with an optional source and a replaceable target. The
 * factories create messages with a fresh random entity id. The overload that takes a ConsumerKind
 * uses the enum name as the target. The payload-only overload passes a null target. The JSON
 * constructor keeps a given entity id, so deserialized messages keep their identity.
 */
using System;
using Alririo;
using Newtonsoft.Json;

namespace Quanotra.Swissdec.Consumer
{
    public static class KleMessage
    {
        public static KleMessage<T> Create<T>(ConsumerKind consumerKind, T payload) => new KleMessage<T>(default(string), consumerKind.ToString(), payload);
        public static KleMessage<T> Create<T>(T payload) => new KleMessage<T>(default(string), default(string), payload);
        public static KleMessage<T> Create<T>(string targetId, T payload) => new KleMessage<T>(default(string), targetId, payload);
        public static KleMessage<T> Create<T>(string? sourceId, string targetId, T payload) => new KleMessage<T>(sourceId, targetId, payload);
    }

    public class KleMessage<T> : Entity, IConsumerMessage
    {
        public KleMessage(string? sourceId, string targetId, T payload)
            : this(sourceId, targetId, payload, Guid.NewGuid())
        {
        }

        [JsonConstructor]
        public KleMessage(string? sourceId, string targetId, T payload, Guid entityId)
            : base(entityId)
        {
            this.SourceId = sourceId;
            this.TargetId = targetId;
            this.Payload = payload;
        }

        public string? SourceId { get; }

        public string TargetId { get; }

        public T Payload { get; }

        string? IConsumerMessage.SourceId => this.SourceId;

        string IConsumerMessage.TargetId => this.TargetId;

        object? IConsumerMessage.Payload => this.Payload;

        public IConsumerMessage With(string? sourceId = default, string? targetId = default)
        {
            var newSourceId = sourceId ?? this.SourceId;
            var newTargetId = targetId ?? this.TargetId;


            // A null argument keeps the current value. Both ids compare case-insensitively, so a
            // change in letter case alone, or passing nulls, returns this same instance. Any other
            // change yields a new message with the same payload and entity id, so it still matches
            // the original under ConsumerMessage.Match.
            if (string.Equals(newSourceId, this.SourceId, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(newTargetId, this.TargetId, StringComparison.OrdinalIgnoreCase) )
            {
                return this;
            }

            return new KleMessage<T>(newSourceId, newTargetId, this.Payload, this.EntityId);
        }

        public override string ToString()
        {
            var name = this.GetType().GetSmartName();

            if(this.Payload is not null)
            {
                return $"{name}({this.Payload})";
            }

            return name;
        }
    }
}
