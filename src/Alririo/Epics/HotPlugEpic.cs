/*
 * Couples many epic subscribers with producers of output through two shared subjects. Each
 * subscriber of Epic receives everything pushed to the output subject, and forwards its own input
 * values and errors into the input subject that plugged epics read from. Output and Connect push
 * into the output subject under one lock. Every live subscription is also kept in a composite, so
 * Dispose tears down subscriptions and both subjects together.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Reactive;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using CancellationToken = System.Threading.CancellationToken;
using Json = Alririo.Json;
using System.Threading;
using Alririo.Core;
using Alririo.Diagnostics;
using Alririo.Reactive;
using Alririo.Reactive.Linq;

namespace Alririo.Epics
{
  public partial class HotPlugEpic<I, O> : IObservable<O>, IDisposable
  {
    private readonly Subject<I> input;
    private readonly Subject<O> output;
    private readonly CompositeDisposable disposable;
    private readonly object gate;

    public HotPlugEpic()
    {
      this.input = new Subject<I>();
      this.output = new Subject<O>();
      this.gate = new Object();
      // Input completion is not forwarded, so one subscriber ending its input does not complete
      // the shared input for the others.
      this.Epic = new Epic<I, O>(inputS => Observable.Create<O>(o =>
      {
        lock (this.gate)
        {
          var subscription = new CompositeDisposable(
            this.output.Subscribe(o),
            inputS.Subscribe(
              this.input.OnNext,
              this.input.OnError));
          // Kept in the composite so Dispose also tears down live subscriptions, and removed from
          // it when the caller unsubscribes.
          this.disposable.Add(subscription);
          return Disposable.Create(() =>
          {
            // CompositeDisposable.Remove disposes the subscription it removes, which ends both the
            // output link and the input link.
            lock (this.gate)
              this.disposable.Remove(subscription);
          });
        }
      }));
      // Created after Epic is assigned; this works because the lambda reads the field only at
      // subscribe time.
      this.disposable = new CompositeDisposable(this.input, this.output);
    }

    public Epic<I, O> Epic { get; }

    public IDisposable Plug(Epic<I, O> epic) => Plug(epic(input));

    public void Output(params O[] outputs)
    {
      lock (gate)
        outputs.ForEach(output => this.output.OnNext(output));
    }

    [Obsolete("Use Plug(IObservable<O>) instead")]
    public IDisposable Inject(params O[] outputs) => Plug(outputs.ToObservable());

    /// <summary>
    /// The epic runs on the shared input subject, so it sees values forwarded by every Epic
    /// subscriber.
    /// </summary>
    public IObservable<O> Connect(Epic<I, O> epic) => Connect(epic(input));
    
    public IObservable<O> Connect(IObservable<O> outputS) => Observable.Create<O>(o =>
    {
      // The caller listens before the source is subscribed, so it sees what a source emits at
      // once; the source's notifications go to the output under the gate, as Output's do.
      var localSubscription = this.output.Subscribe(o);

      // Completion and errors of this source reach the shared output subject, ending it for every
      // subscriber and not only this caller.
      var globalSubscription = outputS.Synchronize(gate).Subscribe(
        this.output.OnNext,
        this.output.OnError,
        this.output.OnCompleted);

      lock (gate)
      {
        disposable.Add(globalSubscription);
        disposable.Add(localSubscription);
      }

      return new CompositeDisposable(
        Disposable.Create(() =>
        {
          lock (gate)
          {
            disposable.Remove(globalSubscription);
            globalSubscription.Dispose();
          }
        }),
        Disposable.Create(() =>
        {
          lock (gate)
          {
            disposable.Remove(localSubscription);
            localSubscription.Dispose();
          }
        }));
    });

    public IDisposable Subscribe(IObserver<O> observer) => output.Subscribe(observer);

    public void Dispose() => disposable.Dispose();
  }
}
