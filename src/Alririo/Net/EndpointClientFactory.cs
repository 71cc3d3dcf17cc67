using System;

namespace Alririo.Net
{
    public class EndpointClientFactory : IEndpointClientFactory
    {
        readonly public static EndpointClientFactory HttpNoProxy


            = new EndpointClientFactory(EndpointSettings.Default, endpointSettings => new HttpEndpointClient(endpointSettings));

        readonly public static EndpointClientFactory WebNoProxy

            = new EndpointClientFactory(EndpointSettings.Default, endpointSettings => new WebEndpointClient(endpointSettings));

        readonly Func<EndpointSettings, IEndpointClient> clientFactory;

        public static EndpointClientFactory Default => HttpNoProxy;

        public EndpointClientFactory(EndpointSettings settings, Func<EndpointSettings, IEndpointClient> clientFactory)
        {
            Settings = settings;

            this.clientFactory = clientFactory;
        }

        public EndpointSettings Settings { get; }


        public IEndpointClient CreateClient() => clientFactory(Settings);

        public IEndpointClientFactory With(EndpointSettings settings) => new EndpointClientFactory(settings, clientFactory);
    }
}
