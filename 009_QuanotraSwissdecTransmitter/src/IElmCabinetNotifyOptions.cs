using System.Collections.Generic;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetNotifyOptions : ICommandOptions
    {
        IEnumerable<string> ResultIntegratedSpecs { get; }
        IEnumerable<string> CompletionStartedSpecs { get; }
        IEnumerable<string> CompletionCompletedSpecs { get; }
        IEnumerable<string> ResumePollingSpecs { get; }
    }
}
