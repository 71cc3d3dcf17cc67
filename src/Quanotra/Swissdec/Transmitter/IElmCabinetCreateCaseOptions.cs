/*
 * Constructor type of the create-case command, which casts it to ElmCabinetCreateCaseOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetCreateCaseOptions : ICommandOptions
    {
    }
}
