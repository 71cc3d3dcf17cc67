/*
 * Constructor type of the cabinet log command; it declares no members.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetLogOptions : ICommandOptions { }
}
