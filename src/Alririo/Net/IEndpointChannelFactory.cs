using System;

namespace Alririo.Net
{
    public interface IEndpointChannelFactory
    {
        IEndpointChannelFactory With(Func<EndpointSettings, IEndpointClient> clientFactory);

        IEndpointChannelFactory With(IEndpointClientFactory clientFactory);

        IEndpointChannel CreateChannel(IEndpoint endpoint);
    }
}
