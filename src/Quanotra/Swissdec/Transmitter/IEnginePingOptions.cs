/*
 * Constructor type of the ping command, which casts it to EnginePingOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IEnginePingOptions : ICommandOptions
    {
    }
}
