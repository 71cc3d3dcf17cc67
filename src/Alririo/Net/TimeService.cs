using System;

namespace Alririo.Net
{
    public interface ITimeService
    {
        DateTimeOffset Now { get; }
    }

    public class TimeService : ITimeService
    {
        public static readonly ITimeService Local = new TimeService(TimeSpan.Zero);

        private readonly TimeSpan shift;

        /// <summary>
        /// The local clock shifted by the given time (e.g. to try a clock that runs ahead).
        /// </summary>
        public TimeService(TimeSpan shift)
        {
            this.shift = shift;
        }

        public DateTimeOffset Now => DateTimeOffset.Now + shift;
    }

    /// <summary>
    /// A local time and the remote (server) time read at about the same moment.
    /// </summary>
    public struct DualTime
    {
        public DualTime(DateTimeOffset local, DateTimeOffset remote)
        {
            Local = local;
            Remote = remote;
        }

        public DateTimeOffset Local { get; }
        public DateTimeOffset Remote { get; }

        public override string ToString()
        {
            return $"Local: {Local.ToStringFullDateTimeWithMilliseconds()}, Server: {Remote.ToStringFullDateTimeWithMilliseconds()}";
        }
    }
}
