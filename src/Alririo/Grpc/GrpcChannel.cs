/*
 * Produces connected gRPC channels and wires streaming calls into Rx epics. WaitClientChannel
 * follows the service's port setting and builds a channel for each nonzero port. It tries to
 * connect with a timeout, retries on failure and yields the first channel that connects. Duplex
 * turns a call's reader and writer into an epic whose input is written to the request stream and
 * whose output is the response stream.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using Alririo;
using Alririo.Core;
using Alririo.Reactive;
using Alririo.Reactive.Linq;
using Alririo.Epics;
using Alririo.Diagnostics;
using Grpc.Core;

namespace Alririo.Grpc
{
	public static class GrpcChannel
	{
		public static IObservable<Channel> WaitClientChannel(Uri serviceUri, IGrpcChannelFactory channelFactory)
		{
			// A null factory falls back to the shared default, which uses insecure credentials and
			// bypasses the proxy.
			if (channelFactory is null)
				channelFactory = GrpcChannelFactory.Default;

			// FirstAsync ends the subscription as soon as one channel has connected, which also
			// disposes ToChannel's pending shutdown slot.
			return
				GrpcSettings.ServicePortChanged(serviceUri.ServiceName())
					.ToChannel(port => channelFactory.Create(serviceUri.WithPort(port)))
						.FirstAsync()
							.Trace(traceId: nameof(GrpcChannel), toDebugString: ToDebugString);
		}

		public static Epic<T, T> Duplex<T>(AsyncDuplexStreamingCall<T, T> duplexStreamingCall, CancellationToken cancellationToken)
		{
			// Observable.Using disposes the streaming call when the subscription ends, whether it
			// completes, fails or is unsubscribed.
			return inputS => Observable.Using(() => duplexStreamingCall, call => Duplex(call.ResponseStream, call.RequestStream, cancellationToken).Invoke(inputS));
		}

		public static Epic<T, T> Duplex<T>(IAsyncStreamReader<T> reader, IAsyncStreamWriter<T> writer, CancellationToken cancellationToken)
		{
			return inputS => reader.Read<T>(cancellationToken).BindSubscriptionBefore(writer.Write(inputS, cancellationToken));
		}

		static IObservable<Channel> ToChannel(this IObservable<int> portS, Func<int, Channel> channelFactory, TimeSpan? timeout = null, IScheduler scheduler = null)
		{
			return Observable.Create<Channel>(o =>
			{
				// The serial slot holds the shutdown of the last channel that failed to connect;
				// assigning a new value disposes the old one, which runs that shutdown.
				SerialDisposable disposable = new SerialDisposable();
				// Retry resubscribes to the port stream after any connect failure, so attempts
				// repeat until one succeeds or the subscriber leaves.
				IObservable<Channel> s =
					portS
						.Do(port =>
							{
								// A port of 0 clears the slot, so if port 5000 failed and 0 then
								// arrives, the channel built for 5000 is shut down.
								if (port == 0)
									disposable.Disposable = Disposable.Empty;
							})
						.Where(port => port != 0)
						.Select(port => channelFactory(port))
						.SelectMany(channel =>
							{
								return
									channel.Connect(timeout, scheduler)
										.OnError(_ =>
											{
												// After a failed connect, the channel's shutdown is
												// parked in the slot until a later port or disposal
												// replaces it.
												disposable.Disposable = Disposable.Create(() => channel.ShutdownAsync());
											});
							})
						.Retry()
				;
				// Disposing the result releases both the parked shutdown and the port
				// subscription.
				return new CompositeDisposable(disposable, s.Subscribe(o));
			});
		}

		static IObservable<Channel> Connect(this Channel channel, TimeSpan? timeout=null, IScheduler scheduler = null)
		{
			if (scheduler is null)
				scheduler = TaskPoolScheduler.Default;

			// With no timeout given, each attempt gets 10 seconds, counted from when the connect
			// starts.
			timeout = timeout.GetValueOrDefault(TimeSpan.FromSeconds(10));

			// A TaskCanceledException from the connect is turned into TimeoutException; other
			// errors pass through unchanged.
			return
				Observable.FromAsync
				(
					() => channel.ConnectAsync(deadline: DateTime.UtcNow.Add(timeout.Value)),
					scheduler
				)
				.Select(_ => channel)
				.Catch<Channel, TaskCanceledException>(e => Observable.Throw<Channel>(new TimeoutException("channel connect timeout")));
		}

		static string ToDebugString(this Channel channel)
		{
			return $"{ channel.ResolvedTarget }: { channel.State }";
		}
	}
}
