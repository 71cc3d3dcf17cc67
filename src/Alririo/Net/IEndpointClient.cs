using System;

namespace Alririo.Net
{
    public interface IEndpointClient : IDisposable
    {
        IObservable<IResponse> Upload(String url, Func<IRequest> requestFactory, String method = null);

        IObservable<IResponse> Download(String url);
    }
}
