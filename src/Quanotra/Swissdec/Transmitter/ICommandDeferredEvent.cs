/*
 * A command event kind that declares no members of its own.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandDeferredEvent : ICommandEvent { }
}
