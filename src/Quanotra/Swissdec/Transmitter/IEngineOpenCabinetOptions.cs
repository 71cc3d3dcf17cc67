/*
 * Shared by the open-cabinet commands; the KLE one builds its service from DefaultCaseSettings'
 * configuration.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IEngineOpenCabinetOptions : ICommandOptions
    {
        ConsumerKind ConsumerKind { get; }
        CaseSettings DefaultCaseSettings { get; }
        Uri ConsumerUri { get; }
    }
}
