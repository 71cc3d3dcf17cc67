namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// Sent to every client, whatever its command.
    /// </summary>
    public interface IBroadcastedEvent : ICommandEvent { }
}
