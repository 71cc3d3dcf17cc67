using System;
using System.Reactive.Concurrency;
using System.Threading.Tasks;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The server side of the transmitter: its buses and the Engine that runs commands.
  /// </summary>
  public class Application : IApplication, IDisposable
  {
    public static Application Current { get; private set; }

    public Application(Uri uri)
    {
      this.Uri = uri;
      this.EventBus = new CommandEventBus();
      this.CommandBus = new CommandBus(this.EventBus);
      // Commands run on the thread that publishes them, which has subscribed to their events.
      this.Engine = new Engine(this.CommandBus, ImmediateScheduler.Instance);
      Current = this;
    }

    public Uri Uri { get; }

    public ICommandEventBus EventBus { get; }

    public ICommandBus CommandBus { get; }

    public Engine Engine { get; }

    /// <summary>
    /// Ends when Exit is called.
    /// </summary>
    public Task Exited => this.exited.Task;

    public void Exit()
    {
      this.exited.TrySetResult(true);
    }

    public void Dispose()
    {
      this.Engine.Dispose();
      this.CommandBus.Dispose();
      this.EventBus.Dispose();
    }

    private readonly TaskCompletionSource<bool> exited = new TaskCompletionSource<bool>();
  }
}
