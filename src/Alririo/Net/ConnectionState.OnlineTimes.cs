/*
 * Gives the online state's paired clock reading as a local time and a nullable server time.
 */
using System;

namespace Alririo.Net
{
    public static partial class ConnectionState
    {
        private partial class OnlineState
        {
            public DateTimeOffset LocalTime => dualTime.Local;
            public DateTimeOffset? ServerTime => dualTime.Remote;
        }
    }
}
