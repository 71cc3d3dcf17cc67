using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Mibelio.Base
{
    /// <summary>
    /// Serial queue: the items fed are delivered one at a time, in order, on the queue's own
    /// thread, to the subscribers of Get. Feed returns once the item is queued, so an item's
    /// handler may feed the next one.
    /// </summary>
    public class DispatchQueue<T> : IDisposable
    {
        readonly Subject<T> subject = new Subject<T>();
        readonly EventLoopScheduler scheduler = new EventLoopScheduler();

        public Task Feed(T item)
        {
            scheduler.Schedule(() => subject.OnNext(item));
            return Task.CompletedTask;
        }

        public IObservable<T> Get() => subject.AsObservable();

        public void Dispose()
        {
            subject.OnCompleted();
            scheduler.Dispose();
        }
    }
}
