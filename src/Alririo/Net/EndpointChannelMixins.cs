/*
 * Adds Debounce to response streams. It calls RetryWithBackoffStrategy_ with a count of 2, a fixed
 * 200 ms period, and the endpoint's business-error mapping and test, on the given scheduler.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Alririo.Diagnostics;
using Alririo.Reactive;
using Alririo.Reactive.Linq;

namespace Alririo.Net
{
    internal static class EndpointChannelMixins
    {
        public static IObservable<IResponse> Debounce(this IObservable<IResponse> operation, IEndpoint endpoint,
            IScheduler scheduler)
        {
            return operation.RetryWithBackoffStrategy_(Const.DebounceCount, endpoint.ToBusinessError, endpoint.IsBusinessError,
                _ => Const.DebouncePeriod, scheduler);
        }

        private static class Const
        {
            public const int DebounceCount = 2;
            public static readonly TimeSpan DebouncePeriod = TimeSpan.FromMilliseconds(200);
        }
    }
}
