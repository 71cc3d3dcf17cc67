using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace Alririo.Reactive.Linq
{
	public static class AlririoReactiveLinq_Operators
	{
		/// <summary>
		/// Drops null items (for a nullable value type: the items without a value).
		/// </summary>
		public static IObservable<T> NonNull<T>(this IObservable<T> source) => source.Where(x => x != null);

		/// <summary>
		/// Subscribed to the source while the condition (starting at initialCondition) is true;
		/// a false condition disposes that subscription, a true one subscribes again.
		/// </summary>
		public static IObservable<T> SubscribeWhile<T>(this IObservable<T> source, IObservable<bool> condition, bool initialCondition)
		{
			return condition.StartWith(initialCondition)
				.DistinctUntilChanged()
				.Select(active => active ? source : Observable.Never<T>())
				.Switch();
		}

		/// <summary>
		/// Resubscribes to the source after an error, waiting strategy(attempt) before attempt 1,
		/// 2, ...; the error, passed through errorSelector, ends the result once stopPredicate holds
		/// for it or retryCount retries are used up.
		/// </summary>
		public static IObservable<T> RetryWithBackoffStrategy_<T>(this IObservable<T> source, int retryCount, Func<Exception, Exception> errorSelector,
			Func<Exception, bool> stopPredicate, Func<int, TimeSpan> strategy, IScheduler scheduler)
		{
			return Observable.Defer(() =>
			{
				var attempt = 0;
				IObservable<T> Attempt() => source.Catch((Exception e) =>
				{
					var error = errorSelector(e);
					if (stopPredicate(error) || attempt >= retryCount)
						return Observable.Throw<T>(error);
					attempt++;
					return Attempt().DelaySubscription(strategy(attempt), scheduler);
				});
				return Attempt();
			});
		}

		public static IObservable<T> RetryWithBackoffStrategy_<T>(this IObservable<T> source, Func<Exception, Exception> errorSelector,
			Func<Exception, bool> stopPredicate, Func<int, TimeSpan> strategy, IScheduler scheduler)
		{
			return source.RetryWithBackoffStrategy_(int.MaxValue, errorSelector, stopPredicate, strategy, scheduler);
		}
	}
}
