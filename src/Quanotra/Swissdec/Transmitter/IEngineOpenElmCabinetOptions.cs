/*
 * Adds the completion kind and result integration service kind that only the ELM cabinet's opening
 * takes.
 */
namespace Quanotra.Swissdec.Transmitter
{
    public interface IEngineOpenElmCabinetOptions : IEngineOpenCabinetOptions
    {
        Quanotra.Swissdec.Services.CompletionKind CompletionKind { get; }
        Quanotra.Swissdec.Services.ResultIntegrationServiceKind ResultIntegrationServiceKind { get; }
    }
}
