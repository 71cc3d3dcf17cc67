using System.Collections.Generic;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IElmCabinetCreateCaseOptions : ICommandOptions
    {
        IEnumerable<string> ReceiverSpecs { get; }
        string CaseToSubstituteSpec { get; }
        CaseSettings CaseSettings { get; }
        bool? TestCase { get; }
    }
}
