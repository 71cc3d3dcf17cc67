namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetGetStatusOptions : ICommandOptions
    {
        string StatusPath { get; }
    }
}
