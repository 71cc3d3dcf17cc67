/*
 * Creates endpoint channels from a constructor delegate plus a client factory, with two presets
 * and PolledWithTimeout as the default. The With overloads return a new factory with a different
 * client factory or settings, leaving this one unchanged. CreateChannel sets a connection lease
 * timeout on the endpoint's ServicePoint before building the channel.
 */
using System;
using System.Net;

namespace Alririo.Net
{
    public class EndpointChannelFactory : IEndpointChannelFactory
    {
        public static readonly IEndpointChannelFactory Polled =
            new EndpointChannelFactory((e, f) => new EndpointChannel.Polled(e, f), EndpointClientFactory.Default);

        public static readonly IEndpointChannelFactory PolledWithTimeout = new EndpointChannelFactory(
            (e, f) => new EndpointChannel.PolledWithTimeout(e, f), EndpointClientFactory.Default);

        public static IEndpointChannelFactory Default => PolledWithTimeout;

        /// <summary>
        /// The value is in milliseconds, as ServicePoint.ConnectionLeaseTimeout expects: 300 × 1000
        /// = 300000 ms.
        /// </summary>
        private const int ConnectionLeaseTimeout = 300 * 1000 /*5 min*/; 
        private readonly Func<IEndpoint, IEndpointClientFactory, IEndpointChannel> channelFactory;

        public EndpointChannelFactory(Func<IEndpoint, IEndpointClientFactory, IEndpointChannel> channelFactory,
            IEndpointClientFactory clientFactory)
        {
            this.channelFactory = channelFactory;
            ClientFactory = clientFactory ?? EndpointClientFactory.Default;
        }

        public IEndpointClientFactory ClientFactory { get; }

        public IEndpointChannelFactory With(Func<EndpointSettings, IEndpointClient> clientFactory)
        {
            // Builds on EndpointSettings.Default, not on this factory's current settings.
            return With(new EndpointClientFactory(EndpointSettings.Default, clientFactory));
        }

        public IEndpointChannelFactory With(IEndpointClientFactory clientFactory)
        {
            return new EndpointChannelFactory(channelFactory, clientFactory);
        }

        public IEndpointChannelFactory With(EndpointSettings clientSettings)
        {
            return new EndpointChannelFactory(channelFactory, ClientFactory.With(clientSettings));
        }

        public IEndpointChannel CreateChannel(IEndpoint endpoint)
        {
            // Throws UriFormatException if the endpoint URL is not a valid absolute URI.
            Uri uri = new Uri(endpoint.Url);
            ServicePoint servicePoint = ServicePointManager.FindServicePoint(uri);
            // Connections to this host are closed once the lease expires, so they are reopened
            // periodically. The ServicePoint is shared per scheme, host and port, so this setting
            // affects every request to that endpoint in the process.
            servicePoint.ConnectionLeaseTimeout = ConnectionLeaseTimeout;

            return channelFactory(endpoint, ClientFactory);
        }
    }
}
