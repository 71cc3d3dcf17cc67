/*
 * Command options with a Json flag: when true, MibelioCommand takes its argument as JSON text, not
 * a file path.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IKleOptions : ICommandOptions
    {
        bool? Json { get; }
    }
}
