namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// The command is over: the bus disposes it and its client is let go.
    /// </summary>
    public interface ICommandDoneEvent : ICommandEvent { }

    public interface ICommandCompletedEvent : ICommandDoneEvent { }

    public interface ICommandDeferredEvent : ICommandEvent { }

    public interface IClientReleasedEvent : ICommandEvent { }

    /// <summary>
    /// The client that receives it ends with an error exit code.
    /// </summary>
    public interface IClientExitWithErrorEvent : ICommandEvent { }

    public interface IApplicationExitingEvent : ICommandEvent { }

    /// <summary>
    /// Sent to every client, whatever its command.
    /// </summary>
    public interface IBroadcastedEvent : ICommandEvent { }

    public interface ICommandLogEvent : ICommandEvent { }
}
