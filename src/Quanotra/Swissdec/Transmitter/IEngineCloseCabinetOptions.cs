/*
 * Taken by both close-cabinet commands, which cast it to CabinetCommandOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IEngineCloseCabinetOptions : ICommandOptions { }
}
