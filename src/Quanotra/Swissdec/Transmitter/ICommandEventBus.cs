using System;
using System.Reactive.Subjects;

namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// Carries the events raised by commands and targets to whoever listens, the clients among them.
    /// </summary>
    public interface ICommandEventBus
        : ISubject<ICommandEvent>, IDisposable
    {
    }
}
