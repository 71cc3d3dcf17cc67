/*
 * Constructor type of the stow command, which casts it to ElmCabinetStowOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetStowOptions : ICommandOptions { }
}
