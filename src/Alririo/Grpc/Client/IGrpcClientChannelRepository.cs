/*
 * Contract for a disposable, enumerable cache of client channels: get one by URI, either
 * synchronously or after waiting, and release one again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alririo.Grpc.Client
{
    public interface IGrpcClientChannelRepository : IEnumerable<IGrpcClientChannel>, IDisposable
    {
        Task<IGrpcClientChannel> GetClientChannelAsync(Uri uri, IGrpcChannelFactory channelFactory = null);

        IGrpcClientChannel GetClientChannel(Uri uri, IGrpcChannelFactory channelFactory = null);

        void Release(IGrpcClientChannel channel);
    }
}
