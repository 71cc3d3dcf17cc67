/*
 * Constructor type of the check command, which casts it to EngineCheckInteropOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IEngineCheckInteropOptions : ICommandOptions
    {
    }
}
