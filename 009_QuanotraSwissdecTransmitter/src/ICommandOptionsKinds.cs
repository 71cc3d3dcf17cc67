using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;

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

    public interface IEngineCheckInteropOptions : ICommandOptions
    {
        Configuration Configuration { get; }
        decimal Version { get; }
        decimal? Operand2 { get; }
        string DecimalSeparator { get; }
        TimeSpan Delay { get; }
    }

    public interface IEngineConnectConsumerOptions : ICommandOptions
    {
        ConsumerInfo ConsumerInfo { get; }
        Uri ConsumerUri { get; }
    }

    public interface IEngineOpenCabinetOptions : ICommandOptions
    {
        ConsumerKind ConsumerKind { get; }
        CaseSettings DefaultCaseSettings { get; }
        Uri ConsumerUri { get; }
        IScheduler Scheduler { get; }
    }

    public interface IEngineOpenElmCabinetOptions : IEngineOpenCabinetOptions
    {
        bool InstantiateCantonsOfTaxation { get; }
        Quanotra.Swissdec.Services.CompletionKind CompletionKind { get; }
        Quanotra.Swissdec.Services.ResultIntegrationServiceKind ResultIntegrationServiceKind { get; }
    }

    public interface IEngineCloseCabinetOptions : ICommandOptions { }

    public interface IKleOptions : ICommandOptions
    {
        bool? Json { get; }
    }

    public interface IKleCabinetUiOptions : ICommandOptions
    {
        Uri TransmitterUri { get; }
    }

    public interface IElmCabinetCreateCaseOptions : ICommandOptions
    {
        IEnumerable<string> ReceiverSpecs { get; }
        string CaseToSubstituteSpec { get; }
        CaseSettings CaseSettings { get; }
        bool? TestCase { get; }
    }

    public interface IElmCabinetDeleteCaseOptions : ICommandOptions { }

    public interface IElmCabinetGetStatusOptions : ICommandOptions
    {
        string StatusPath { get; }
    }

    public interface IElmCabinetLogOptions : ICommandOptions { }

    public interface IElmCabinetMergeOptions : ICommandOptions
    {
        bool DeleteSource { get; }
    }

    public interface IElmCabinetNotifyOptions : ICommandOptions
    {
        IEnumerable<string> ResultIntegratedSpecs { get; }
        IEnumerable<string> CompletionStartedSpecs { get; }
        IEnumerable<string> CompletionCompletedSpecs { get; }
        IEnumerable<string> ResumePollingSpecs { get; }
    }

    public interface IElmCabinetReleaseCompletionOptions : ICommandOptions
    {
        IEnumerable<string> CaseReceiverSpecs { get; }
    }

    public interface IElmCabinetRunOptions : ICommandOptions { }

    public interface IElmCabinetStowOptions : ICommandOptions { }
}
