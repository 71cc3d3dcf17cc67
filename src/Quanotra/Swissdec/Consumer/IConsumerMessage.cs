/*
 * Contract for entity-backed consumer messages: an optional source, a target, an untyped payload,
 * and re-addressing through With.
 */
using Alririo;

namespace Quanotra.Swissdec.Consumer
{
    public interface IConsumerMessage : IEntity
    {
        string? SourceId { get; }
        string TargetId { get; }

        object? Payload { get; }

        IConsumerMessage With(string? sourceId = default, string? targetId = default);
    }
}
