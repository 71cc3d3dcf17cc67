/*
 * Holds a shared-input data record whose output is a published, connectable sequence. It exposes
 * that record both as an observer that feeds the synchronized input and as an observable of the
 * output. Subscribers attach to the connectable output, which runs the inner epic only after
 * Connect. RefCount and Dispose take the record away atomically, after which members that read it
 * throw InvalidOperationException.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Collections.Immutable;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using Alririo.Core;
using Diag = System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Alririo.Diagnostics;
using Alririo.Reactive.Linq;

namespace Alririo.Epics
{
  public class ConnectableEpic<I, O>
    : IConnectableEpic<I, O>
  {
    /// <summary>
    /// Null once ownership has passed on or the object is disposed; only read and cleared through
    /// Interlocked calls.
    /// </summary>
    private SharedInputEpic<I, O>.Data data;

    public Epic<I, O> Epic => GetData().Outer;

    public Epic<I, O> Inner => GetData().Inner;

    public ISubject<I> Input => GetData().Input;

    public void OnCompleted() => Input.OnCompleted();

    public void OnError(Exception error) => Input.OnError(error);

    public void OnNext(I value) => Input.OnNext(value);

    public IDisposable Subscribe(IObserver<O> observer)
      => GetData().Connectable.Subscribe(observer);

    public void Dispose() => DetachData()?.Dispose();

    public IDisposable Connect() => GetData().Connectable.Connect();

    public SharedInputEpic<I, O> RefCount()
    {
      var data = DetachData();
      // With RefCount, the shared run connects on the first subscriber and disconnects after the
      // last, so no explicit Connect is needed.
      data.Output = data.Connectable.RefCount();
      return new SharedInputEpic<I, O>(data);
    }

    internal ConnectableEpic(SharedInputEpic<I, O>.Data data)
    {
      this.data = data;
    }

    private SharedInputEpic<I, O>.Data DetachData()
      => Interlocked.Exchange(ref this.data, null);

    private SharedInputEpic<I, O>.Data GetData()
    {
      // CompareExchange with null as both value and comparand is an atomic read that never changes
      // the field.
      var currentData = Interlocked.CompareExchange(ref this.data, null, null);
      if (currentData == null)
        throw new InvalidOperationException("Data ownership transfered or object disposed");
      return currentData;
    }
  }
}
