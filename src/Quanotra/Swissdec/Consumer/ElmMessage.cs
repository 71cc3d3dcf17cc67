/*
 * Wraps a payload as a consumer message whose target is always the Kle consumer kind and whose
 * source is optional. The factories and the two-argument constructor assign a fresh random entity
 * id. The JSON constructor restores a given id. With can only change the source. It returns the
 * same instance when the source is unchanged, ignoring case. Otherwise it builds a new message
 * that reuses the payload and entity id, so the copy still pairs with the original under
 * ConsumerMessage.Match.
 */
using System;
using Alririo;
using Newtonsoft.Json;

namespace Quanotra.Swissdec.Consumer
{
    public static class ElmMessage
    {
        public static ElmMessage<T> Create<T>(T payload) => new ElmMessage<T>(default(string), payload);
        public static ElmMessage<T> Create<T>(string sourceId, T payload) => new ElmMessage<T>(sourceId, payload);
        public static ElmMessage<T> Create<T>(string? sourceId, T payload, Guid entityId) => new ElmMessage<T>(sourceId, payload, entityId);
    }

    public class ElmMessage<T> : Entity, IConsumerMessage
    {
        public ElmMessage(string? sourceId, T payload)
            : this(sourceId, payload, Guid.NewGuid())
        {
        }

        [JsonConstructor]
        public ElmMessage(string? sourceId, T payload, Guid entityId)
            : base(entityId)
        {
            this.SourceId = sourceId;
            this.Payload = payload;
        }

        public string? SourceId { get; }

        public string TargetId { get => ConsumerKind.Kle.ToString(); }

        public T Payload { get; }

        string? IConsumerMessage.SourceId => this.SourceId;

        string IConsumerMessage.TargetId => this.TargetId;

        object? IConsumerMessage.Payload => this.Payload;

        public IConsumerMessage With(string? sourceId = default, string? targetId = default)
        {
            var newSourceId = sourceId ?? this.SourceId;

            if (targetId is not null)
            {
                // The type fixes the target, so any target override is rejected, even one equal to
                // the current target.
                throw new NotSupportedException("ELM message target cannot be modified.");
            }

            if (string.Equals(newSourceId, this.SourceId, StringComparison.OrdinalIgnoreCase))
            {
                return this;
            }

            return new ElmMessage<T>(newSourceId, this.Payload, this.EntityId);
        }

        public override string ToString()
        {
            var name = this.GetType().GetSmartName();

            if (this.Payload is not null)
            {
                return $"{name}({this.Payload})";
            }

            return name;
        }
    }
}
