/*
 * Publishes commands to subscribers and keeps each published command in a table keyed by its
 * entity id until the event bus reports it done. Done events are observed on the task pool, so the
 * command is removed and disposed off the thread that raised the event. Disposing the bus
 * completes the stream and disposes every command still in the table.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Alririo;
using Alririo.Diagnostics;



namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Base implementation of <see cref="ICommandBus"/>.  Each command published on the bus
  /// is tracked until a <see cref="ICommandDoneEvent"/> is received for it on the event
  /// bus, at which point the command is disposed.
  /// </summary>
  public class CommandBus : ICommandBus
  {
    public CommandBus(ICommandEventBus eventBus)
    {
      this.commandBus = new Subject<ICommand>();
      this.EventBus = eventBus;

      // This subscription runs for the whole life of the bus, and DisposeCommand ignores done
      // events for ids that were never published here.
      this.commandsCompletedSubscription = eventBus
        .OfType<ICommandDoneEvent>()
        .ObserveOn(TaskPoolScheduler.Default)
        .Subscribe(this.DisposeCommand);
    }

    public ICommandEventBus EventBus { get; }

    public void OnNext(ICommand command)
    {
      // The check comes before publishing, so a second command with the same entity id reaches no
      // subscriber and the first one stays tracked.
      if (this.pendingCommands.TryAdd(command.EntityId, command) == false)
      {
        throw new InvalidOperationException("Duplicate command");
      }
      
      this.commandBus.OnNext(command);
    }

    public void OnError(Exception error)
    {
      this.commandBus.OnError(error);
    }

    public void OnCompleted()
    {
      this.commandBus.OnCompleted();
    }

    public IDisposable Subscribe(IObserver<ICommand> observer)
    {
      return this.commandBus.Subscribe(observer);
    }

    public void Dispose()
    {
      TraceMT.WriteLine(">> CommandBus.Dispose()");

      // Subscribers are completed first, then the done-event subscription is dropped, and only
      // then are the remaining commands disposed here directly.
      this.OnCompleted();

      this.commandsCompletedSubscription.Dispose();

      this.pendingCommands.Values.ForEach(pendingCommand => pendingCommand.Dispose());
      this.pendingCommands.Clear();

      TraceMT.WriteLine("<< CommandBus.Dispose()");
    }

    private void DisposeCommand(ICommandDoneEvent commandDoneEvent)
    {
      if (this.pendingCommands.TryRemove(commandDoneEvent.CommandEntityId(), out var command))
      {
        command.Dispose();
      }
    }

    private readonly IDisposable commandsCompletedSubscription;
    private readonly ISubject<ICommand> commandBus;
    private readonly ConcurrentDictionary<Guid, ICommand> pendingCommands = new ConcurrentDictionary<Guid, ICommand>();
  }
}
