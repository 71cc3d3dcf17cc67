/*
 * A done event that also signals a client exit with error, carrying the exception.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandErrorEvent
        : ICommandDoneEvent, IClientExitWithErrorEvent
    {
        Exception Exception { get; }
    }
}
