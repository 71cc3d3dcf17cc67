/*
 * Models the outcome of a connectivity check as IConnectionState values: checking, online, offline
 * and time mismatch. Callers build them through the static factories, and Error chooses the state
 * from an exception and an online flag. The states answer IsOnline and IsReady differently; a time
 * mismatch counts as online but not ready. ToString joins a few text parts with commas for
 * tracing.
 */
using System;
using System.Collections.Generic;

namespace Alririo.Net
{
    public static partial class ConnectionState
    {
        /// <summary>
        /// A single shared instance, since the checking state carries no data.
        /// </summary>
        public static readonly IConnectionState Checking = new CheckingState();

        public static IConnectionState Online(DateTimeOffset time)
        {
            // Both clock readings are the same instant and latency is zero, so this state cannot
            // describe a clock mismatch.
            return new OnlineState(new DualTime(time, time), TimeSpan.Zero, null);
        }

        public static IConnectionState Online(DateTimeOffset localTime, DateTimeOffset serverTime, TimeSpan latency, Exception exception)
        {
            return new OnlineState(new DualTime(localTime, serverTime), latency, exception);
        }

        public static IConnectionState Offline(DateTimeOffset localTime, Exception exception)
        {
            return new OfflineState(localTime, exception);
        }

        public static IConnectionState TimeMismatch(DateTimeOffset localTime, DateTimeOffset serverTime, TimeSpan latency)
        {
            // Wraps the two readings in a TimeMismatchException so the resulting state exposes
            // them through its Exception.
            return TimeMismatch(new TimeMismatchException(new DualTime(localTime, serverTime)), latency);
        }

        /// <summary>
        /// Picks the state by priority: a TimeMismatchException comes first regardless of isOnline,
        /// then online-with-error, then offline.
        /// </summary>
        public static IConnectionState Error(DateTimeOffset localTime, Exception exception, bool isOnline)
        {
            if (exception is TimeMismatchException e)
                return TimeMismatch(e, localTime - e.LocalTime);

            if (isOnline)
                return Online(localTime, localTime, TimeSpan.Zero, exception);

            return Offline(localTime, exception);
        }

        private static IConnectionState TimeMismatch(TimeMismatchException exception, TimeSpan latency)
        {
            return new TimeMismatchState(exception, latency);
        }

        /// <summary>
        /// Represents "no result yet": IsOnline is null, and the time members throw instead of
        /// returning a value.
        /// </summary>
        private class CheckingState : IConnectionState
        {
            public bool? IsOnline => null;
            public bool IsReady => false;
            public ConnectionStatus Status => ConnectionStatus.Checking;
            public DateTimeOffset LocalTime => throw new InvalidOperationException();
            public DateTimeOffset? ServerTime => throw new InvalidOperationException();
            public TimeSpan? TransmissionLatency => throw new InvalidOperationException();
            public Exception Exception => null;

            public override string ToString()
            {
                return Status.ToString();
            }
        }

        private partial class OnlineState : IConnectionState, IEquatable<OnlineState>
        {
            /// <summary>
            /// Holds both the local and the server reading. Equality and hashing use only this
            /// field, ignoring latency and exception.
            /// </summary>
            private readonly DualTime dualTime;

            public OnlineState(DualTime dualTime, TimeSpan? latency, Exception exception)
            {
                this.dualTime = dualTime;
                TransmissionLatency = latency;
                Exception = exception;
            }

            public bool? IsOnline => true;
            public bool IsReady => true;
            public ConnectionStatus Status => ConnectionStatus.Online;
            public Exception Exception { get; }
            public TimeSpan? TransmissionLatency { get; }

            private IEnumerable<string> ToStringAtoms
            {
                get
                {
                    yield return Status.ToString();
                    // Without an exception, the clock readings and latency are shown. Both Online
                    // factories pass a non-null latency, so Value is set.
                    if (Exception == null)
                    {
                        yield return dualTime.ToString();
                        yield return $"Latency: {TransmissionLatency.Value.Format()}";
                    }
                    else
                    {
                        // When built through Error, the server reading is only a copy of local
                        // time, so just the local time and the exception tree are shown.
                        yield return $"Local: {LocalTime.ToStringFullDateTimeWithMilliseconds()}";
                        yield return Exception.FormatTree();
                    }
                }
            }

            public override string ToString()
            {
                return string.Join(", ", ToStringAtoms);
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as OnlineState);
            }

            /// <summary>
            /// Two online states are equal when their dual times match, even if their latency or
            /// exception differ.
            /// </summary>
            public bool Equals(OnlineState other)
            {
                return other != null && dualTime.Equals(other.dualTime);
            }

            public override int GetHashCode()
            {
                return -181622338 + dualTime.GetHashCode();
            }
        }

        /// <summary>
        /// Stores only the local time and the exception. ServerTime and latency are null because no
        /// reply was read.
        /// </summary>
        private class OfflineState : IConnectionState, IEquatable<OfflineState>
        {
            public OfflineState(DateTimeOffset localTime, Exception exception)
            {
                LocalTime = localTime;
                Exception = exception;
            }

            public bool? IsOnline => false;
            public bool IsReady => false;
            public ConnectionStatus Status => ConnectionStatus.Offline;
            public DateTimeOffset? ServerTime => null;
            public TimeSpan? TransmissionLatency => null;
            public DateTimeOffset LocalTime { get; }
            public Exception Exception { get; }

            private IEnumerable<string> ToStringAtoms
            {
                get
                {
                    yield return Status.ToString();
                    yield return $"Local: {LocalTime.ToStringFullDateTimeWithMilliseconds()}";
                    yield return Exception.FormatTree();
                }
            }

            public override string ToString()
            {
                return string.Join(", ", ToStringAtoms);
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as OfflineState);
            }

            public bool Equals(OfflineState other)
            {
                // Equal when the local times match and the exceptions are equal by
                // Exception.Equals. That is reference equality unless the exception type overrides
                // it.
                return other != null &&
                        LocalTime.Equals(other.LocalTime) &&
                        EqualityComparer<Exception>.Default.Equals(Exception, other.Exception);
            }

            public override int GetHashCode()
            {
                // Combines the same two fields that Equals compares, so equal states produce equal
                // hashes.
                var hashCode = -219214401;
                hashCode = hashCode * -1521134295 + LocalTime.GetHashCode();
                hashCode = hashCode * -1521134295 + EqualityComparer<Exception>.Default.GetHashCode(Exception);
                return hashCode;
            }
        }

        /// <summary>
        /// A reply arrived, so IsOnline is true, but the clocks disagree, so IsReady is false. Both
        /// times come from the wrapped exception.
        /// </summary>
        private class TimeMismatchState : IConnectionState, IEquatable<TimeMismatchState>
        {
            private readonly TimeMismatchException timeMismatchException;

            public TimeMismatchState(TimeMismatchException exception, TimeSpan latency)
            {
                timeMismatchException = exception;
                TransmissionLatency = latency;
            }

            public bool? IsOnline => true;
            public bool IsReady => false;
            public ConnectionStatus Status => ConnectionStatus.TimeMismatch;
            public DateTimeOffset LocalTime => timeMismatchException.LocalTime;
            public DateTimeOffset? ServerTime => timeMismatchException.RemoteTime;
            public Exception Exception => timeMismatchException;
            public TimeSpan? TransmissionLatency { get; }

            private IEnumerable<string> ToStringAtoms
            {
                get
                {
                    yield return Status.ToString();
                    yield return timeMismatchException.Message;
                    // The constructor takes a non-nullable TimeSpan, so Value is always present
                    // here.
                    yield return $"Latency: {TransmissionLatency.Value.Format()}";
                }
            }

            public override string ToString()
            {
                return string.Join(", ", ToStringAtoms);
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as TimeMismatchState);
            }

            public bool Equals(TimeMismatchState other)
            {
                // Equality rests only on the exception; latency is not compared.
                return other != null && EqualityComparer<Exception>.Default.Equals(Exception, other.Exception);
            }

            public override int GetHashCode()
            {
                return -311220794 + EqualityComparer<Exception>.Default.GetHashCode(Exception);
            }
        }
    }
}
