/*
 * Constructor type of the merge command, which casts it to ElmCabinetMergeOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetMergeOptions : ICommandOptions
    {
    }
}
