using System;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IEnginePingOptions : ICommandOptions
    {
        Configuration Configuration { get; }
        decimal Version { get; }
        int Count { get; }
        TimeSpan Period { get; }
        TimeSpan Delay { get; }
    }
}
