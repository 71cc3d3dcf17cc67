using System;

namespace Alririo.Net
{
    public enum ConnectionStatus { Checking, Online, Offline, TimeMismatch }

    public interface IConnectionState
    {
        Boolean? IsOnline { get; }

        Boolean IsReady { get; }

        ConnectionStatus Status { get; }

        DateTimeOffset LocalTime { get; }
        DateTimeOffset? ServerTime { get; }
        TimeSpan? TransmissionLatency { get; }

        Exception Exception { get; }
    }

}
