/*
 * Options of an ELM cabinet run; it declares no members.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetRunOptions : ICommandOptions { }
}
