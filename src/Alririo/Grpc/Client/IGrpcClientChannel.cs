/*
 * Describes a disposable gRPC client channel along with its service URI and repository key.
 */
using Grpc.Core;
using System;

namespace Alririo.Grpc.Client
{
    public interface IGrpcClientChannel : IDisposable
    {
        string RepositoryKey { get; }

        Uri ServiceUri { get; }

        Channel GrpcChannel { get; }
    }
}
