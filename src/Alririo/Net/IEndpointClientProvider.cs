using System;

namespace Alririo.Net
{
    [Obsolete("Use IEndpointClientFactory instead")]
    public interface IEndpointClientProvider
    {
        Boolean SslValidation { get; }
        IEndpointClient CreateWebClient();
        IEndpointClient CreateHttpClient();
    }
}
