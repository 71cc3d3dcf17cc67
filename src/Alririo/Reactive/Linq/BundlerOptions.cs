using System;

namespace Alririo.Reactive.Linq
{
	/// <summary>
	/// How inputs (requests) and outputs (replies) of an exchange pair up: Match tells whether an
	/// output answers an input, MatchCompletion whether it is the last one for that input.
	/// </summary>
	public class BundlerOptions<TIn, TOut>
	{
		/// <summary>
		/// Without matchCompletion the first match completes the input; without the event
		/// predicates every item counts.
		/// </summary>
		public BundlerOptions(Func<TIn, TOut, bool> match, Func<TIn, TOut, bool> matchCompletion, Func<TIn, bool> isInputEvent, Func<TOut, bool> isOutputEvent)
		{
			Match = match;
			MatchCompletion = matchCompletion ?? match;
			IsInputEvent = isInputEvent ?? (_ => true);
			IsOutputEvent = isOutputEvent ?? (_ => true);
		}

		public Func<TIn, TOut, bool> Match { get; }

		public Func<TIn, TOut, bool> MatchCompletion { get; }

		public Func<TIn, bool> IsInputEvent { get; }

		public Func<TOut, bool> IsOutputEvent { get; }
	}
}
