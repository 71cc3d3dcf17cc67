using System;

namespace Alririo.Epics
{
    /// <summary>
    /// A function from a stream of inputs to a stream of outputs.
    /// </summary>
    public delegate IObservable<O> Epic<I, O>(IObservable<I> input);
}
