/*
 * Executes each command published on a command bus whose TargetId equals a target's entity id,
 * running it on the given scheduler for as long as the subscription lives.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Alririo;



namespace Quanotra.Swissdec.Transmitter
{
  public abstract class CommandTarget : Entity, ICommandTarget
  {
    private readonly IDisposable disposable;

    public CommandTarget(ICommandBus commandBus, IScheduler commandScheduler)
    {
      this.CommandBus = commandBus;
      this.disposable = Listen(this, this.CommandBus, commandScheduler);
    }

    public ICommandBus CommandBus { get; }

    public ICommandEventBus CommandEventBus { get { return this.CommandBus.EventBus; } }

    public virtual void Dispose()
    {
      this.disposable.Dispose();
    }

    /// <summary>
    /// Shares another target's bus and runs commands addressed to that target against that target,
    /// not against this instance.
    /// </summary>
    protected CommandTarget(ICommandTarget target, IScheduler commandScheduler)
    {
      this.CommandBus = target.CommandBus;
      this.disposable = Listen(target, target.CommandBus, commandScheduler);
    }

    private static IDisposable Listen(ICommandTarget target, ICommandBus commandBus, IScheduler commandScheduler)
    {
      // With no bus there is nothing to listen to, so Dispose has nothing to release.
      if (commandBus == null)
      {
        return Disposable.Empty;
      }

      return commandBus
        .Where(command => command.TargetId == target.EntityId)
        .ObserveOn(commandScheduler)
        .Do(command => command.Execute(target))
        .Subscribe();
    }
  }
}
