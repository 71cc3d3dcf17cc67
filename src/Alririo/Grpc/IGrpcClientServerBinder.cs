/*
 * Ties a named service at a URI to a channel repository: the server side registers its port and
 * builds a host, while the client side creates channels and builds client hosts on top of them.
 */
using Alririo.Grpc.Client;
using Grpc.Core;
using System;
using System.Threading.Tasks;

namespace Alririo.Grpc
{
    public interface IGrpcClientServerBinder : IDisposable
    {
        Uri Uri { get; }

        string ServiceName { get; }

        IGrpcClientChannelRepository ChannelRepository { get; }

        void RegisterServerPort(int port);

        Task<IGrpcClientChannel> CreateClientChannelAsync();

        /// <summary>
        /// The host factory receives the channel the binder obtained; channelFactory is optional
        /// and defaults to null.
        /// </summary>
        Task<T> CreateClientHost<T>(Func<IGrpcClientChannel, T>   clientHostFactory,
                                    Func<Uri, Channel>            channelFactory = null);

        T CreateServerHost<T>(Func<T> serverHostFactory)
            where T : IDisposable;
    }
}
