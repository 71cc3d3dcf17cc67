/*
 * Constructor type of the delete-case command, which casts it to ElmCabinetDeleteCaseOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetDeleteCaseOptions : ICommandOptions { }
}
