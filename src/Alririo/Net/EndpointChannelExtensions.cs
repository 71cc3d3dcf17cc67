/*
 * Helpers over IEndpointChannel.OnlineState. Online and Offline drop the initial unknown null and
 * expose the flag as bool. StartWhenOnline gates an operation on the Online stream and keeps its
 * first result.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Alririo.Reactive;
using Alririo.Reactive.Linq;

namespace Alririo.Net
{
    public static class EndpointChannelExtensions
    {
        public static IObservable<bool> Online(this IEndpointChannel self)
        {
            return self.OnlineState.NonNull().Select(x => x.Value);
        }

        public static IObservable<bool> Offline(this IEndpointChannel self)
        {
            return self.OnlineState.NonNull().Select(x => !x.Value);
        }

        public static IObservable<T> StartWhenOnline<T>(this IEndpointChannel self, IObservable<T> operation)
        {
            // FirstAsync completes after one value, and fails if the sequence ends without any.
            return operation.SubscribeWhile(self.Online(), false).FirstAsync();
        }
    }
}
