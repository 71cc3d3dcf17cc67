/*
 * A named command that runs directly, with no command target.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IInternalCommand
    {
        string Name { get; }
        void Execute();
    }
}
