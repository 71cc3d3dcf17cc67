/*
 * Base for one ping. A subclass builds the request and supplies the clock pair, while this class
 * records the outcome and turns it into a connection state. SetResponse and SetError stamp
 * completion with the op's TimeService and return whatever op the subclass's With produces.
 * ToConnectionState reads that result: a null IsOnline means checking, and a stored error goes
 * through ConnectionState.Error. Otherwise the clocks are validated and latency is derived.
 */
using System;

namespace Alririo.Net
{
    public abstract class PingOp : IPingOp
    {
        public ITimeService TimeService { get; }
        public Exception Error { get; }
        public bool? IsOnline { get; }
        public DateTimeOffset? CompletionTime { get; }

        public PingOp(ITimeService timeService, Exception error, DateTimeOffset? completionTime, bool? isOnline)
        {
            TimeService = timeService;
            Error = error;
            IsOnline = isOnline;
            CompletionTime = completionTime;
        }

        public abstract IRequest CreateRequest();

        public IPingOp SetResponse(IResponse response)
        {
            var completionTime = TimeService.Now;
            return With(response, completionTime);
        }

        public IPingOp SetError(Exception error, bool isOnline)
        {
            var completionTime = TimeService.Now;
            return With(error, completionTime, isOnline);
        }

        public IConnectionState ToConnectionState()
        {
            if (IsOnline == null)
                return ConnectionState.Checking;

            // If no completion time was recorded, the current time is used.
            var completionTime = CompletionTime ?? TimeService.Now;
            if (Error != null)
                return ConnectionState.Error(completionTime, Error, IsOnline.Value);

            try
            {
                var dualTime = DualTime;
                TimeMismatchException.Validate(dualTime);
                // Latency runs from the dual time's local reading to completion. A local reading
                // of 10:00:00.000 and completion at 10:00:00.120 give 120 ms.
                var latency = completionTime.LocalDateTime - dualTime.Local;
                return ConnectionState.Online(dualTime.Local, dualTime.Remote, latency, Error);
            }
            catch (Exception e)
            {
                // A failed validation becomes an error state; a TimeMismatchException thrown here
                // yields the TimeMismatch state.
                return ConnectionState.Error(completionTime, e, IsOnline.Value);
            }
        }

        protected abstract DualTime DualTime { get; }

        protected abstract IPingOp With(IResponse response, DateTimeOffset completionTime);

        protected abstract IPingOp With(Exception error, DateTimeOffset completionTime, bool isOnline);
    }
}
