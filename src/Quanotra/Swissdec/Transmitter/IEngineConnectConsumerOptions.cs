/*
 * A null ConsumerUri makes the connect command fail with '--port is missing'.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public interface IEngineConnectConsumerOptions : ICommandOptions
    {
        ConsumerInfo ConsumerInfo { get; }
        Uri ConsumerUri { get; }
    }
}
