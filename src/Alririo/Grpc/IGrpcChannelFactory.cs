/*
 * Builds Grpc.Core channels for URIs, with the given credentials and proxy setting.
 */
using Grpc.Core;
using System;

namespace Alririo.Grpc
{
    public interface IGrpcChannelFactory
    {
        bool BypassProxy { get; }

        ChannelCredentials Credentials { get; }

        Channel Create(Uri uri);
    }
}
