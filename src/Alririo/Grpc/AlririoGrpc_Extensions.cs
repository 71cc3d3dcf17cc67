/*
 * Bridges gRPC async stream readers and writers to Rx observables. Read pumps a reader on a pool
 * thread and pushes each message to the observer; it stops when either the caller's token or
 * disposal of the subscription cancels it. Write sends the requests of an input stream one at a
 * time and emits each request after its write. The completion helpers are kept apart from this
 * pipeline and end a client stream in a blocking call.
 */
using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive.Threading.Tasks;
using Grpc.Core;
using Alririo;
using Alririo.Core;
using Alririo.Epics;
using Alririo.Reactive;
using Alririo.Reactive.Linq;
using Alririo.Diagnostics;

namespace Alririo.Grpc
{
	public static class AlririoGrpc_Extensions
	{
		public static IObservable<T> Read<T>(this IAsyncStreamReader<T> reader, CancellationToken cancellationToken)
		{
			return Observable.Create<T>(o =>
			{
				CancellationDisposable cd = new CancellationDisposable();
				// Linking both tokens lets MoveNext stop either on external cancellation or when
				// the subscription is disposed, because disposing cd cancels its token.
				CancellationTokenSource cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, cd.Token);

				// Passing cd.Token means the pump never starts if the subscription is disposed
				// before the task is scheduled.
				Task.Run(async () =>
				{
					try
					{
						while (await reader.MoveNext(cts.Token))
							o.OnNext(reader.Current);

						o.OnCompleted();
					}
					catch (RpcException e) when (e.StatusCode == StatusCode.Cancelled)
					{
						o.OnError(new OperationCanceledException("gRPC connection cancelled", e, cts.Token));
					}
					catch (Exception e)
					{
						o.OnError(e);
					}
				}, cd.Token);
				return cd;
			});
		}

		internal static IObservable<T> Write<T>(this IAsyncStreamWriter<T> writer, IObservable<T> requestS, CancellationToken cancellationToken)
		{
			// Concat subscribes to each write observable only after the previous one completes, so
			// writes never overlap and keep input order.
			return requestS.Select(request => writer.WriteObservable(request, cancellationToken))
				.Concat()
					.CompleteWhenAny(cancellationToken);
		}

		static IObservable<T> WriteObservable<T>(this IAsyncStreamWriter<T> writer, T request, CancellationToken cancellationToken)
		{
			return Observable.FromAsync
			(
				async ct =>
				{
					// If either token is already cancelled the write is skipped, but the Select
					// below still emits the request.
					if (!cancellationToken.IsCancellationRequested && !ct.IsCancellationRequested)
					{
						await writer.WriteAsync(request);
					}
				}
			)
			.Select(_ => request);
		}

		/// <summary>
		/// Server stream writers need no completion, so they get an empty disposable; client
		/// writers complete their request stream on disposal; any other writer type throws.
		/// </summary>
		static IDisposable CompletionDisposable<T>(this IAsyncStreamWriter<T> writer)
		{
			switch (writer)
			{
				case IServerStreamWriter<T> _:
					return Disposable.Empty;

				case IClientStreamWriter<T> w:
					return Disposable.Create(() => w.Complete());

				default:
					throw new NotImplementedException();
			}
		}

		static void Complete<T>(this IClientStreamWriter<T> writer)
		{
			try
			{
				// The wait blocks the calling thread, and any exception it raises is caught and
				// traced rather than thrown.
				writer.CompleteAsync().ContinueWith(_ => Task.CompletedTask, TaskContinuationOptions.OnlyOnCanceled).Wait();
			}
			catch (Exception e)
			{
				TraceMT.WriteLine("#### " + nameof(IClientStreamWriter<T>) + ".Complete(" + e.FormatTree() + ")");
			}
		}
	}
}
