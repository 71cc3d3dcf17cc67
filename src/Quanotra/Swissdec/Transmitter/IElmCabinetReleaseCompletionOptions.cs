/*
 * Constructor type of the release command, cast to ElmCabinetReleaseCompletionOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetReleaseCompletionOptions : ICommandOptions
    {
    }
}
