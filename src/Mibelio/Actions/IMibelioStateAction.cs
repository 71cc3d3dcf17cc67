/*
 * Contract for work that reports its outcome as an observable notification.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using Mibelio.Api;

namespace Mibelio.Actions
{
    public interface IMibelioStateAction
    {
        IObservable<INotification> Execute(IScheduler scheduler);
    }
}
