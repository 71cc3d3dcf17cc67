/*
 * Contract for a disposable command entity that has a name and is tied to a source id and a target
 * id. It runs against a command target and reports back through that target by raising deferred,
 * completed, error, log or arbitrary events, either one at a time or in batches.
 */
using Quanotra.Swissdec.Transmitter;
using Alririo;
using System;
using System.Collections.Generic;

namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommand
        : IEntity, IDisposable
    {
        string Name { get; }
        string SourceId { get; }
        Guid TargetId { get; }

        void Execute(ICommandTarget target);
        void ContinueWith(ICommandTarget target, Action action);
        void ReleaseClient(ICommandTarget target);
        void RaiseDeferred(ICommandTarget target);
        void RaiseCompleted(ICommandTarget target);
        void RaiseError(ICommandTarget target, Exception e);
        void RaiseLogEvent(ICommandTarget target, params string[] messages);
        void RaiseLogEvent(ICommandTarget target, IEnumerable<string> messages);
        void RaiseEvent(ICommandTarget target, ICommandEvent evt);
        void RaiseEvent(ICommandTarget target, IEnumerable<ICommandEvent> events);
    }
}
