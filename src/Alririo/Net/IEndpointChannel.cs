using System;
using System.Reactive.Concurrency;

namespace Alririo.Net
{
    public interface IEndpointChannel : IDisposable
    {
        IEndpoint Endpoint { get; }

        IObservable<IPingOp> PingStream { get; }

        IObservable<Boolean?> OnlineState { get; }

        IObservable<IResponse> Upload(Func<IRequest> requestFactory, Boolean retryOnError, IScheduler scheduler = null);

        IObservable<IPingOp> Ping(ITimeService timeService, IScheduler scheduler = null);
    }
}
