using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Alririo;
using Alririo.ConsoleUI;
using Alririo.Diagnostics;
using Alririo.Grpc;
using Grpc.Core;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The transmitter server: the application and a gRPC server on 127.0.0.1 that runs the command
  /// lines of clients and streams back their events and the broadcast ones.
  /// </summary>
  public class GrpcServerHost : Proto.CommandDispatcher.CommandDispatcherBase, IDisposable
  {
    public GrpcServerHost(IGrpcClientServerBinder binder, ServerCredentials credentials)
    {
      this.binder = binder;
      this.credentials = credentials;
    }

    /// <summary>
    /// Ends when the application exits.
    /// </summary>
    public async Task Run(ICommandLineOptions options)
    {
      // Port 0 lets the system choose a free port; BoundPort reads the one it chose.
      this.server = new Server
      {
        Services = { Proto.CommandDispatcher.BindService(this) },
        Ports = { new ServerPort("127.0.0.1", 0, this.credentials) },
      };
      // The port is bound when added, so Application.Uri carries it.
      this.application = new Application(this.binder.Uri.WithPort(this.server.Ports.Single().BoundPort));
      this.server.Start();
      this.binder.RegisterServerPort(this.server.Ports.Single().BoundPort);

      TraceMT.WriteLine($"#### GrpcServerHost.Run -- listening at {this.binder.Uri}");

      // A console stop request exits the application, which ends the await below.
      using (Con.Stopping.Subscribe(_ => this.application.Exit()))
      {
        await this.application.Exited;
      }

      // Every Dispatch stream lets this event through and stops on it, so open client calls end
      // after exit.
      this.application.EventBus.OnNext(new ApplicationExitingEvent(this.application.Engine));
    }

    public override async Task Dispatch(Proto.CommandRequest request, IServerStreamWriter<Proto.Event> responseStream, ServerCallContext context)
    {
      TraceMT.WriteLine($"#### GrpcServerHost.Dispatch({string.Join(" ", request.Args)})");

      // Subscribed before the command is published, because the command runs in OnNext.
      var events = this.application.EventBus
        .Where(evt => evt.IsRaisedByCommand(request.CommandId) || evt.IsBroadcasted() || evt is IApplicationExitingEvent)
        .TakeUntil(evt => evt is IClientReleasedEvent || evt is ICommandDoneEvent || evt is IApplicationExitingEvent)
        .Select(evt => evt.Convert());
      // LastOrDefaultAsync turns the write into a task that completes when the event stream ends,
      // even an empty one.
      var sent = responseStream.Write(events, context.CancellationToken).LastOrDefaultAsync().ToTask();

      this.Publish(request);

      await sent;
    }

    public void Dispose()
    {
      // A null server makes a second Dispose, or one before Run, do nothing.
      if (this.server != null)
      {
        this.server.ShutdownAsync().Wait();
        this.application.Dispose();
        this.server = null;
      }
    }

    private void Publish(Proto.CommandRequest request)
    {
      // Options stays null if parsing throws, so the last catch then builds a CommandException
      // from the request's ids alone.
      ICommandOptions options = null;
      try
      {
        options = RootCommandOptions.Create(request.Args, new CommandContextOptions(request.SourceId, request.CommandId, request.CurrentWorkingDirectory));
        this.application.CommandBus.OnNext(options.CreateCommand());
      }
      catch (CommandLineException e)
      {
        // A command line error becomes its own command exception event on the event bus.
        this.application.EventBus.OnNext(e.AsCommandException());
      }
      catch (Exception e)
      {
        this.application.EventBus.OnNext(options?.CreateCommandException(e) ?? new CommandException(new CommandContext(request.SourceId, request.CommandId, null), e));
      }
    }

    private readonly IGrpcClientServerBinder binder;
    private readonly ServerCredentials credentials;
    private Application application;
    private Server server;
  }
}
