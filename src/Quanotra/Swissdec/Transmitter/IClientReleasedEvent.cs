/*
 * Ends a client's event stream, on the server and in the client.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IClientReleasedEvent : ICommandEvent { }
}
