/*
 * Keeps a changing list of epics in a behavior subject and exposes one epic that runs whichever
 * list is current. Add and Shift derive a new list from the current one and return a handle that
 * removes the same epics again. Each list change rebuilds the combined epic over one published
 * input. The extension methods turn single epics and plain delegates into the enumerable forms,
 * and run the cell with or without an input sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Alririo.Core;
using Alririo.Diagnostics;
using Alririo.Reactive.Linq;

namespace Alririo.Epics
{
  [Obsolete("Redesign using raw epic composition")]
  public abstract class EpicCell<I, O> : IEpicCell<I, O>
  {
    /// <summary>
    /// Holds the current list; NextList reads its Value and pushes replacements, and the combined
    /// epic rebuilds on each emission.
    /// </summary>
    private readonly BehaviorSubject<EpicList<I, O>> listS;
    private readonly CompositeDisposable disposable;

    public abstract string DebugPrefix { get; }

    public static implicit operator Epic<I, O>(EpicCell<I, O> self) => self.Epic;

    public Guid Id { get; }

    public Epic<I, O> Epic { get; }

    public IDisposable Shift(IEnumerable<IEpic<I, O>> epics)
    {
      // Memoized so the sequence is enumerated once, and the very same instance reaches Remove
      // when the returned handle is disposed.
      epics = epics.Memoize();
      this.NextList(list => list.Shift(epics));
      return Disposable.Create(() => this.NextList(list => list.Remove(epics)));
    }

    public IDisposable Add(IEnumerable<IEpic<I, O>> epics)
    {
      epics = epics.Memoize();
      this.NextList(list => list.Add(epics));
      return Disposable.Create(() => this.NextList(list => list.Remove(epics)));
    }

    public void Dispose() => this.disposable.Dispose();

    /// <summary>
    /// Publish shares one subscription to the caller's input among all epics in the list; for each
    /// new list, its epic runs on that shared input, and the outputs go to a Switch overload that
    /// also receives the shared input.
    /// </summary>
    private Epic<I, O> CreateEpic(IObservable<EpicList<I, O>> listS) =>
      new Epic<I, O>(inputS => inputS
        .Publish(hinputS => listS
          .Select(list => list.Epic(hinputS))
          .Switch(hinputS)))
        .TraceIO(DebugPrefix, EpicsTrace.Cell);

    private void NextList(Func<EpicList<I, O>, EpicList<I, O>> nextListFactory)
    {
      // After disposal, changes are ignored, so removal handles disposed late do nothing.
      if (this.listS.IsDisposed)
        return;
      var list = this.listS.Value;
      var nextList = nextListFactory(list);
      // A factory that returns the same instance causes no emission, so no rebuild happens.
      if (!ReferenceEquals(nextList, list))
      {
        this.listS.OnNext(nextList);
      }
    }
  }

  [Obsolete("Redesign using raw epic composition")]
  public static class AlririoEpics_EpicCellExtensions
  {
    /// <summary>
    /// With Never as input, the cell's epics get no values, and their input never completes or
    /// fails.
    /// </summary>
    public static IObservable<O> Run<I, O>(this IEpicCell<I, O> self)
      => self.Epic(Observable.Never<I>());

    public static IObservable<O> Run<I, O>(this IEpicCell<I, O> self, IObservable<I> inputS)
      => self.Epic(inputS);

    /// <summary>
    /// The single epic goes in front of the params array, so Shift(a, b, c) passes a, b, c in that
    /// order.
    /// </summary>
    public static IDisposable Shift<I, O>(
      this IEpicCell<I, O> self,
      Epic<I, O> epic,
      params Epic<I, O>[] epics)
      => self.Shift(epics.StartWith(epic));

    public static IDisposable Shift<I, O>(
      this IEpicCell<I, O> self,
      IEpic<I, O> epic,
      params IEpic<I, O>[] epics)
      => self.Shift(epics.StartWith(epic));

    /// <summary>
    /// Plain epic delegates are wrapped by EpicEntity.Create before reaching the interface's Shift;
    /// the matching Add overload does the same.
    /// </summary>
    public static IDisposable Shift<I, O>(
      this IEpicCell<I, O> self,
      IEnumerable<Epic<I, O>> epics)
      => self.Shift(epics.Select(epic => EpicEntity.Create(epic)));

    public static IDisposable Add<I, O>(
      this IEpicCell<I, O> self,
      Epic<I, O> epic,
      params Epic<I, O>[] epics)
      => self.Add(epics.StartWith(epic));

    public static IDisposable Add<I, O>(
      this IEpicCell<I, O> self,
      IEpic<I, O> epic,
      params IEpic<I, O>[] epics)
      => self.Add(epics.StartWith(epic));

    public static IDisposable Add<I, O>(
      this IEpicCell<I, O> self,
      IEnumerable<Epic<I, O>> epics)
      => self.Add(epics.Select(epic => EpicEntity.Create(epic)));
  }
}
