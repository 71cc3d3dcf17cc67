/*
 * Published once the application has exited; it ends every client stream.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IApplicationExitingEvent : ICommandEvent { }
}
