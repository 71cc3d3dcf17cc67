/*
 * A done event, so it ends the client's stream and command.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandCompletedEvent : ICommandDoneEvent { }
}
