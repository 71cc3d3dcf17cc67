using System.Collections.Generic;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetReleaseCompletionOptions : ICommandOptions
    {
        IEnumerable<string> CaseReceiverSpecs { get; }
    }
}
