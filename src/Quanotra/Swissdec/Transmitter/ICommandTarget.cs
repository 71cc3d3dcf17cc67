/*
 * A disposable entity that commands run against, giving access to the command bus and its event
 * bus.
 */
using Alririo;
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandTarget : IEntity, IDisposable
    {
        ICommandBus CommandBus { get; }
        ICommandEventBus CommandEventBus { get; }
    }
}
