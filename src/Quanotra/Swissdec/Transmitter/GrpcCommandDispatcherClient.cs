using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading;
using Alririo.ConsoleUI;
using Alririo.Grpc;
using Alririo.Grpc.Client;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Sends a command line to the server and prints the events that come back, each in the colour
  /// of its kind, until the client is released; an error event makes the exit code -1.
  /// </summary>
  public class GrpcCommandDispatcherClient : IDisposable
  {
    public GrpcCommandDispatcherClient(IGrpcClientChannel channel)
    {
      this.client = new Proto.CommandDispatcher.CommandDispatcherClient(channel.GrpcChannel);
    }

    public IObservable<ICommandEvent> Run(string[] args)
    {
      var request = new Proto.CommandRequest
      {
        SourceId = CommandContextOptions.Default.SourceId,
        CommandId = Guid.NewGuid().ToString("N"),
        CurrentWorkingDirectory = Directory.GetCurrentDirectory(),
      };
      request.Args.Add(args);

      return Observable
        .Using(() => this.client.Dispatch(request, cancellationToken: this.cancellation.Token), call => call.ResponseStream.Read(this.cancellation.Token))
        .Select(evt => evt.Convert())
        .Do(Print)
        .TakeUntil(evt => evt is IClientReleasedEvent || evt is ICommandDoneEvent || evt is IApplicationExitingEvent);
    }

    public void Dispose()
    {
      this.cancellation.Cancel();
    }

    private static void Print(ICommandEvent evt)
    {
      Con.WriteLine(evt.MessageKind.ToConsoleColor(), evt.ToString());

      if (evt is IClientExitWithErrorEvent)
      {
        Environment.ExitCode = -1;
      }
    }

    private readonly Proto.CommandDispatcher.CommandDispatcherClient client;
    private readonly CancellationTokenSource cancellation = new CancellationTokenSource();
  }
}
