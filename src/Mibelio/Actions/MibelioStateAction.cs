/*
 * Wraps a delegate in a storage transaction and exposes it as an observable: a committed run
 * yields a CommandExecuted notification, while any exception aborts the transaction and yields
 * RollbackExecuted instead.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using Mibelio.Api;
using Mibelio.Storage;

namespace Mibelio.Actions
{
    public class MibelioStateAction : IMibelioStateAction
    {
        private readonly Action action;

        public MibelioStateAction(IStorage state, string name, Action action)
        {
            this.State = state;
            this.Name = name;
            this.action = action;
        }

        public IStorage State { get; }

        public string Name { get; }

        public IObservable<INotification> Execute(IScheduler scheduler)
        {
            // The sequence is cold, so nothing runs until it is subscribed, and each subscription
            // repeats the whole transaction; the start is scheduled on the given scheduler.
            return Observable.Return(Unit.Default,scheduler)
                .Do(
                _ =>
                {
                    this.State.BeginTransaction();
                    this.action();
                    this.State.CommitTransaction();
                })
                .Select(_ => new CommandExecuted(Name) as INotification)
                .Catch(
                delegate (Exception e)
                {
                    // Failures from BeginTransaction, the action or CommitTransaction all arrive
                    // here. The error becomes a value, so the stream completes normally.
                    this.State.AbortTransaction();
                    return Observable
                        .Return(new RollbackExecuted(Name, e));
                });
        }
    }
}
