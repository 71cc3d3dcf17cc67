/*
 * Relays command events through a single Subject and discards any gRPC RpcException thrown while
 * delivering to subscribers. It also adds helpers that publish a sequence of events, or the error
 * events for a CommandException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;


namespace Quanotra.Swissdec.Transmitter
{
  public class CommandEventBus : ICommandEventBus
  {
    public void OnNext(ICommandEvent value)
    {
      InvokeSafe(() => this.bus.OnNext(value));
    }

    public void OnError(Exception error)
    {
      InvokeSafe(() => this.bus.OnError(error));
    }

    public void OnCompleted()
    {
      InvokeSafe(() => this.bus.OnCompleted());
    }

    public IDisposable Subscribe(IObserver<ICommandEvent> observer)
    {
      return this.bus.Subscribe(observer);
    }

    public void Dispose()
    {
      Alririo.Diagnostics.TraceMT.WriteLine(">> EventBusBase.Dispose()");

      this.OnCompleted();
      this.bus.Dispose();

      Alririo.Diagnostics.TraceMT.WriteLine("<< EventBusBase.Dispose()");
    }

    /// <summary>
    /// Subject delivers to observers on the caller's thread, so an RpcException thrown by a
    /// subscriber surfaces here and is discarded instead of reaching the publisher.
    /// </summary>
    private static void InvokeSafe(Action action)
    {
      try
      {
        action();
      }
      catch (Grpc.Core.RpcException)
      {
      }
    }

    private readonly Subject<ICommandEvent> bus = new Subject<ICommandEvent>();
  }

  public static class CommandEventBusExtensions
  {
    public static void OnNext(this ICommandEventBus self, CommandException ex)
    {
      self.OnNext(ex.CreateErrorEvents());
    }

    public static void OnNext(this ICommandEventBus self, IEnumerable<ICommandEvent> events)
    {
      events.ForEach(self.OnNext);
    }

    /// <summary>
    /// The error is published before the release, so a listener sees the failure before the client
    /// is let go.
    /// </summary>
    private static IEnumerable<ICommandEvent> CreateErrorEvents(this CommandException self)
    {
      yield return new CommandErrorEvent(self);
      yield return new ClientReleasedEvent(self);
    }
  }
}
