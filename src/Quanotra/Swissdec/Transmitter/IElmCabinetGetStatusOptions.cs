/*
 * Constructor type of the get-status command, which casts it to ElmCabinetGetStatusOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetGetStatusOptions : ICommandOptions
    {
    }
}
