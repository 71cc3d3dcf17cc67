/*
 * Fixed loopback URIs that identify the transmitter and the consumer.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
    public static class Settings
    {
        public static readonly Uri TransmitterUri = new Uri("http://127.0.0.1/Quanotra/Swissdec/Transmitter/v1");
        public static readonly Uri ConsumerUri = new Uri("http://127.0.0.1/Quanotra/Swissdec/Consumer/v1");
    }
}
