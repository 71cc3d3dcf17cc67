/*
 * Command options that also carry a transmitter address as TransmitterUri.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IKleCabinetUiOptions : ICommandOptions
    {
        Uri TransmitterUri { get; }
    }
}
