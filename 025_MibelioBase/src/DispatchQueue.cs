using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;

namespace Mibelio.Base
{
    /// <summary>
    /// Serial queue: the items fed are delivered one at a time, in order, to the subscribers of
    /// Get; Feed completes once its item has been delivered.
    /// </summary>
    public class DispatchQueue<T> : IDisposable
    {
        readonly Subject<T> subject = new Subject<T>();
        readonly SemaphoreSlim gate = new SemaphoreSlim(1, 1);

        public async Task Feed(T item)
        {
            await gate.WaitAsync().ConfigureAwait(false);
            try
            {
                await Task.Run(() => subject.OnNext(item)).ConfigureAwait(false);
            }
            finally
            {
                gate.Release();
            }
        }

        public IObservable<T> Get() => subject.AsObservable();

        public void Dispose()
        {
            subject.OnCompleted();
            subject.Dispose();
            gate.Dispose();
        }
    }
}
