/*
 * Constructor type of the notify command, which casts it to ElmCabinetNotifyOptions.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetNotifyOptions : ICommandOptions
    {
    }
}
