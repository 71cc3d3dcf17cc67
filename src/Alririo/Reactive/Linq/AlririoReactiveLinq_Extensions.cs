using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Alririo.Diagnostics;

namespace Alririo.Reactive.Linq
{
	public static class AlririoReactiveLinq_Extensions
	{
		/// <summary>
		/// Traces every notification, and the subscription and its end when TraceOptions asks for it.
		/// </summary>
		public static IObservable<T> Trace<T>(this IObservable<T> source, string traceId = null, Func<T, string> toDebugString = null)
		{
			traceId = traceId ?? typeof(T).Name;
			toDebugString = toDebugString ?? (x => x?.ToString());

			return Observable.Create<T>(o =>
			{
				if (TraceOptions.Instance.RxSubscription)
					TraceMT.WriteLine($"{traceId} -- Subscribe");

				var subscription = source
					.Do(x => TraceMT.WriteLine($"{traceId} -- OnNext({toDebugString(x)})"),
						e => TraceMT.WriteLine($"{traceId} -- OnError({e.FormatMessage()})"),
						() => TraceMT.WriteLine($"{traceId} -- OnCompleted"))
					.Subscribe(o);

				return Disposable.Create(() =>
				{
					subscription.Dispose();
					if (TraceOptions.Instance.RxSubscription)
						TraceMT.WriteLine($"{traceId} -- Dispose");
				});
			});
		}

		/// <summary>
		/// Calls the action on error; the error then flows on.
		/// </summary>
		public static IObservable<T> OnError<T>(this IObservable<T> source, Action<Exception> onError) => source.Do(_ => { }, onError);

		public static IObservable<T> OnCompleted<T>(this IObservable<T> source, Action onCompleted) => source.Do(_ => { }, onCompleted);

		public static IObservable<Unit> ToVoid<T>(this IObservable<T> source) => source.Select(_ => Unit.Default);

		/// <summary>
		/// Completes when the source does or when the token is cancelled.
		/// </summary>
		public static IObservable<T> CompleteWhenAny<T>(this IObservable<T> source, CancellationToken cancellationToken)
		{
			var cancelled = Observable.Create<Unit>(o => cancellationToken.Register(() => o.OnNext(Unit.Default)));
			return source.TakeUntil(cancelled);
		}

		/// <summary>
		/// Subscribes to the other observable first, then to the source, whose notifications are
		/// passed on; an error of the other one ends the result too.
		/// </summary>
		public static IObservable<T> BindSubscriptionBefore<T, U>(this IObservable<T> source, IObservable<U> other)
		{
			return Observable.Create<T>(o =>
			{
				var before = other.Subscribe(_ => { }, o.OnError);
				return new CompositeDisposable(source.Subscribe(o), before);
			});
		}

		/// <summary>
		/// A task that ends with the source, whether it had items or not.
		/// </summary>
		public static Task EndAwait<T>(this IObservable<T> source) => source.LastOrDefaultAsync().ToTask();
	}
}
