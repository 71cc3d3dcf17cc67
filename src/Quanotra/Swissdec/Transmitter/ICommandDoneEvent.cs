namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// The command is over: the bus disposes it and its client is let go.
    /// </summary>
    public interface ICommandDoneEvent : ICommandEvent { }
}
