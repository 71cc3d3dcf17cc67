/*
 * Validate compares a paired local and server reading and throws when they differ by more than
 * five minutes either way. The message shows both times, their difference and the tolerance.
 */
using System;

namespace Alririo.Net
{
    /// <summary>
    /// The local clock and the server clock differ by more than the tolerance.
    /// </summary>
    public class TimeMismatchException : Exception
    {
        public static readonly TimeSpan Tolerance = TimeSpan.FromMinutes(5);

        private readonly DualTime dualTime;

        public TimeMismatchException(DualTime dualTime)
            : base($"Time mismatch: local {dualTime.Local.ToStringFullDateTimeWithMilliseconds()} - server {dualTime.Remote.ToStringFullDateTimeWithMilliseconds()} = {(dualTime.Local - dualTime.Remote).Format()} (tolerance {Tolerance.Format()})")
        {
            this.dualTime = dualTime;
        }

        public DateTimeOffset LocalTime => dualTime.Local;
        public DateTimeOffset RemoteTime => dualTime.Remote;

        public static void Validate(DualTime dualTime)
        {
            // Duration makes the check symmetric: a local clock six minutes ahead or six behind
            // throws, while exactly five minutes passes.
            if ((dualTime.Local - dualTime.Remote).Duration() > Tolerance)
                throw new TimeMismatchException(dualTime);
        }
    }
}
