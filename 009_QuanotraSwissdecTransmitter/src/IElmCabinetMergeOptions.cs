namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetMergeOptions : ICommandOptions
    {
        bool DeleteSource { get; }
    }
}
