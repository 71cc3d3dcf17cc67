/*
 * A disposable reactive subject of commands that also exposes the bus carrying their events.
 */
using Alririo;
using System;
using System.Reactive.Subjects;

namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandBus
        : ISubject<ICommand>, IDisposable
    {
        ICommandEventBus EventBus { get; }
    }
}
