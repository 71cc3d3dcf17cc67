/*
 * Lets several subscribers of one epic feed a single shared input subject. The state lives in a
 * Data record held by one owner at a time. Publish, the FeedbackLoop variants and
 * ConnectableEpic.RefCount take the record atomically from the current holder and wrap it in a new
 * object, so the old one throws on use. Publish switches from one inner run per subscriber to a
 * single connectable run. The FeedbackLoop variants wrap the inner epic so that its output can
 * reach the shared input.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Alririo.Core;
using Alririo.Reactive.Linq;

namespace Alririo.Epics
{
  public class SharedInputEpic<I, O>
    : ISharedInputEpic<I, O>
  {
    /// <summary>
    /// Null once handed to a new owner or disposed; read through Interlocked and cleared by
    /// DetachData.
    /// </summary>
    private Data data;

    public static SharedInputEpic<I, O> Create(
      Epic<I, O> inner,
      string tracePrefix = EpicsTrace.Prefix.Share,
      bool? trace = default(bool?))
    {
      var input = new Subject<I>();
      // Here the inner epic becomes Data.Inner, and Outer is its shared wrapper on the
      // synchronized input.
      return new SharedInputEpic<I, O>(Share(new Data(input, inner), tracePrefix, trace));
    }

    public static SharedInputEpic<I, O> Create(
      Func<ISubject<I>, Epic<I, O>> innerSelector,
      string tracePrefix = EpicsTrace.Prefix.Share,
      bool? trace = default(bool?))
    {
      var input = new Subject<I>();
      // The selector gets the raw subject, not the synchronized wrapper that Data builds around
      // it.
      var inner = innerSelector(input);
      return new SharedInputEpic<I, O>(Share(new Data(input, inner), tracePrefix, trace));
    }

    public Epic<I, O> Epic => GetData().Outer;

    public Epic<I, O> Inner => GetData().Inner;

    public ISubject<I> Input => GetData().Input;

    public void OnCompleted() => Input.OnCompleted();

    public void OnError(Exception error) => Input.OnError(error);

    public void OnNext(I value) => Input.OnNext(value);

    public IDisposable Subscribe(IObserver<I> observer)
      => Input.Subscribe(observer);

    public void Dispose() => DetachData()?.Dispose();

    public ConnectableEpic<I, O> Publish(
      string tracePrefix = EpicsTrace.Prefix.Publish,
      bool? trace = default(bool?))
    {
      var data = DetachData();
      var inner = data.Inner;
      // The inner epic runs once over the shared input and is published; nothing flows until
      // Connect is called on the ConnectableEpic.
      data.Output = inner
        .Invoke(data.Input.TraceI(tracePrefix, trace ?? EpicsTrace.Publish))
        .TraceO(tracePrefix, trace ?? EpicsTrace.Publish)
        .Publish();
      // Unlike Share, every outer subscriber joins the one published run instead of starting its
      // own inner subscription.
      data.Outer = new Epic<I, O>(outerInputS => Observable.Create<O>(outerOutputS =>
      {
        var globalSubscription = outerInputS.Subscribe(data.Input);
        var localSubscription = data.Connectable.Subscribe(outerOutputS);
        return new CompositeDisposable(
          globalSubscription,
          localSubscription);
      }));
      return new ConnectableEpic<I, O>(data);
    }

    public SharedInputEpic<I, O> FeedbackLoop(
      Func<O, bool> predicate,
      Func<O, I> feedbackSelector,
      bool removeMatchingValues = false,
      IScheduler scheduler = null)
    {
      var data = DetachData();
      var inner = data.Inner;
      data.Inner = new Epic<I, O>(
        inputS => inner(inputS).ObserveOn(scheduler ?? Scheduler.Immediate).Observe(
          data.Input,
          predicate,
          feedbackSelector,
          removeMatchingValues));
      // Outer is rebuilt around the new Inner with tracing switched off.
      data.Outer = Share(data.Inner, data.Input, null, false);
      return new SharedInputEpic<I, O>(data);
    }

    public SharedInputEpic<I, O> FeedbackLoop(Epic<O, I> feedback, IScheduler scheduler = null)
    {
      var data = DetachData();
      var inner = data.Inner;
      data.Inner = new Epic<I, O>(inputS => Observable.Create<O>(o =>
      {
        // Published and ref-counted so the subscriber and the feedback epic share one run of the
        // inner epic; the subscriber attaches first.
        var output = inner(inputS).Publish().RefCount();
        var input = feedback(output);
        return new CompositeDisposable(
          output.Subscribe(o),
          input.SubscribeOn(scheduler ?? Scheduler.Immediate).Subscribe(
            data.Input.OnNext,
            data.Input.OnError,
            Actions.Nop));
      }));
      data.Outer = Share(data.Inner, data.Input, null, false);
      return new SharedInputEpic<I, O>(data);
    }

    internal SharedInputEpic(Data data)
    {
      this.data = data;
    }

    private static Data Share(Data data, string tracePrefix, bool? trace)
    {
      data.Outer = Share(data.Inner, data.Input, tracePrefix, trace);
      return data;
    }
    
    /// <summary>
    /// Each outer subscription pushes its input into the shared subject and starts its own run of
    /// inner on that subject. Two subscribers therefore mean two inner runs, each seeing the merged
    /// input.
    /// </summary>
    private static Epic<I, O> Share(
      Epic<I, O> inner,
      ISubject<I> input,
      string tracePrefix,
      bool? trace)
      => new Epic<I, O>(outerInputS => Observable.Create<O>(outerOutputS =>
      {
        var globalSubscription = outerInputS.Subscribe(input);
        var localSubscription = inner(input.TraceI(tracePrefix, trace)).TraceO
          (tracePrefix, trace)
          .Subscribe(outerOutputS);
        return new CompositeDisposable(
          globalSubscription,
          localSubscription);
      }));

    private Data DetachData()
      => System.Threading.Interlocked.Exchange(ref this.data, null);

    private Data GetData()
    {
      var currentData = System.Threading.Interlocked.CompareExchange(ref this.data, null, null);
      if (currentData == null)
        throw new InvalidOperationException("Data ownership transfered or object disposed");
      return currentData;
    }

    internal class Data
      : IDisposable
    {
      private readonly IDisposable disposable;

      public Data(ISubject<I> input, Epic<I, O> inner)
        : this (input, inner, null)
      {
      }

      public Data(ISubject<I> input, Epic<I, O> inner, Epic<I, O> outer)
      {
        // With preventReentrancy on, a notification sent from inside another one is queued until
        // the first returns, so feedback pushed from downstream does not recurse into the input.
        this.Input = Subject.Create(
          Observer.Synchronize(input, true),
          input);
        this.Inner = inner;
        this.Outer = outer;
        this.disposable = new CompositeDisposable(
          Disposable.Create(() => (this.Input as IDisposable)?.Dispose()),
          Disposable.Create(() => (input as IDisposable)?.Dispose()));
      }

      public ISubject<I> Input { get; }

      public Epic<I, O> Inner { get; set; }

      public Epic<I, O> Outer { get; set; }

      public IObservable<O> Output { get; set; }

      /// <summary>
      /// Null unless Output is connectable, as it is after Publish. After ConnectableEpic.RefCount
      /// it is null again, and Connect then returns an empty disposable.
      /// </summary>
      public IConnectableObservable<O> Connectable => Output as IConnectableObservable<O>;

      public IDisposable Connect()
        => this.Connectable?.Connect() ?? Disposable.Empty;

      public void Dispose() => this.disposable.Dispose();
    }
  }
}
