namespace Quanotra.Swissdec.Transmitter
{
    public interface IEngineOpenElmCabinetOptions : IEngineOpenCabinetOptions
    {
        bool InstantiateCantonsOfTaxation { get; }
        Quanotra.Swissdec.Services.CompletionKind CompletionKind { get; }
        Quanotra.Swissdec.Services.ResultIntegrationServiceKind ResultIntegrationServiceKind { get; }
    }
}
