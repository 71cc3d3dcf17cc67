using System;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IEngineCheckInteropOptions : ICommandOptions
    {
        Configuration Configuration { get; }
        decimal Version { get; }
        decimal? Operand2 { get; }
        string DecimalSeparator { get; }
        TimeSpan Delay { get; }
    }
}
