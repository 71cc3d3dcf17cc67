using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Alririo.Diagnostics;
using Alririo.Grpc;
using Alririo.Json;
using Alririo.Reflection;
using Quanotra.Swissdec.Consumer;
using Quanotra.Swissdec.Messages;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The link of the Engine or of a cabinet to the consumer listening at a ConsumerUri: one duplex
  /// call on which the messages go out and the consumer's replies come back.
  /// </summary>
  public class ConsumerLink : IDisposable
  {
    /// <summary>
    /// The messages of the consumer namespace (Ack, ConsumerClientStarted, ...) and the consumer
    /// info that connect hands on.
    /// </summary>
    public static readonly ConsumerMessageAdapter DefaultAdapter = new MessageAdapter(
      new JsonDomainSettingsBuilder(
        TypeNameOptions.Default,
        new TypeFilter().IncludeNamespace(typeof(Ack).Namespace).IncludeNamespace(typeof(ConsumerInfo).Namespace),
        AssemblyCollection.Empty.Include(typeof(Ack).Assembly))
      .Build());

    public static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(5);

    public ConsumerLink(Uri uri, ConsumerMessageAdapter adapter)
    {
      this.Uri = uri;
      this.Adapter = adapter;
      this.channel = GrpcChannelFactory.Default.Create(uri);
    }

    public Uri Uri { get; }

    public ConsumerMessageAdapter Adapter { get; }

    /// <summary>
    /// Connects (failing after ConnectTimeout when no consumer listens), opens the call and
    /// sends the announcement; emits the consumer's reply to it.
    /// </summary>
    public IObservable<IConsumerMessage> Connect(IConsumerMessage announcement)
    {
      return Observable
        .FromAsync(() => this.channel.ConnectAsync(DateTime.UtcNow.Add(ConnectTimeout)))
        .Catch<Unit, TaskCanceledException>(_ => Observable.Throw<Unit>(new TimeoutException($"No consumer answers at {this.Uri}")))
        .Do(_ => this.Open())
        .SelectMany(_ => this.Request(announcement))
        .Do(_ =>
        {
          this.connected.OnNext(Unit.Default);
          this.connected.OnCompleted();
        });
    }

    /// <summary>
    /// Sends the message; emits the consumer's reply paired with it (ConsumerMessage.Match).
    /// </summary>
    public IObservable<IConsumerMessage> Request(IConsumerMessage message)
    {
      return Observable.Create<IConsumerMessage>(o =>
      {
        var reply = this.received.Where(r => this.Adapter.Match(message, r)).Take(1).Subscribe(o);
        this.Send(message);
        return reply;
      });
    }

    public void Send(IConsumerMessage message)
    {
      TraceMT.WriteLine($"#### ConsumerLink.Send({message}) -> {this.Uri}");
      this.outgoing.OnNext(this.Adapter.Convert(message));
    }

    /// <summary>
    /// Sends each message of the stream once the consumer has answered the announcement, until
    /// the link is disposed.
    /// </summary>
    public void Send(IObservable<IConsumerMessage> messages)
    {
      this.subscriptions.Add(this.connected.SelectMany(_ => messages).Subscribe(this.Send));
    }

    public void Dispose()
    {
      this.subscriptions.Dispose();
      this.cancellation.Cancel();
      this.connection?.Dispose();
      this.channel.ShutdownAsync();
    }

    private void Open()
    {
      var call = new Consumer.Proto.Consumer.ConsumerClient(this.channel).Connect(cancellationToken: this.cancellation.Token);
      var replies = GrpcChannel.Duplex(call, this.cancellation.Token).Invoke(this.outgoing)
        .Select(this.Adapter.Convert)
        .Do(reply => TraceMT.WriteLine($"#### ConsumerLink.Received({reply}) <- {this.Uri}"))
        .Publish();
      this.received = replies;
      this.connection = replies.Connect();
    }

    private readonly Grpc.Core.Channel channel;
    private readonly ISubject<Consumer.Proto.Message> outgoing = Subject.Synchronize(new Subject<Consumer.Proto.Message>());
    private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
    private IObservable<IConsumerMessage> received = Observable.Never<IConsumerMessage>();
    private IDisposable connection;
    private readonly AsyncSubject<Unit> connected = new AsyncSubject<Unit>();
    private readonly CompositeDisposable subscriptions = new CompositeDisposable();
  }
}
