/*
 * Wraps a Grpc.Core Channel together with the service URI and the repository key under which it is
 * shared. An instance is built either from a channel that WaitChannel obtained, with the URI's
 * port then taken from the channel's resolved target, or from a channel the factory creates
 * directly. Disposing shuts the channel down through a SingleAssignmentDisposable, and IsDisposed
 * reports whether that has happened.
 */
using Grpc.Core;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Alririo.Grpc.Client
{
    public class GrpcClientChannel : IGrpcClientChannel
    {
        public static string CreateRepositoryKey(Uri uri)
        {
            return $"{uri.Host}:{uri.Port}".ToLowerInvariant();
        }

        public static IObservable<IGrpcClientChannel> WaitChannel(Uri serviceUri,
                                                                                  IGrpcChannelFactory channelFactory)
        {
            channelFactory = channelFactory ?? GrpcChannelFactory.Default;

            return
                Alririo.Grpc.GrpcChannel.WaitClientChannel(serviceUri, channelFactory)
                           .Select(channel => new GrpcClientChannel(channel, serviceUri));
        }

        public GrpcClientChannel(Channel channel, Uri serviceUri)
        {
            var resolvedUri = new Uri("http://" + channel.ResolvedTarget);

            ServiceUri = serviceUri.WithPort(resolvedUri.Port);
            // The key comes from the requested URI rather than the resolved one, so it matches the
            // key the repository used for its lookup.
            RepositoryKey = CreateRepositoryKey(serviceUri);
            GrpcChannel = channel;

            // ShutdownAsync is started but not awaited, so Dispose returns before shutdown
            // completes; the Disposable.Create action runs at most once.
            disposable = new SingleAssignmentDisposable
            {
                Disposable = Disposable.Create(() => GrpcChannel.ShutdownAsync())
            };
        }

        public GrpcClientChannel(Uri serviceUri,
                                         IGrpcChannelFactory channelFactory)
        {
            channelFactory = channelFactory ?? GrpcChannelFactory.Default;

            ServiceUri = serviceUri;
            RepositoryKey = CreateRepositoryKey(serviceUri);
            GrpcChannel = channelFactory.Create(serviceUri);

            disposable = new SingleAssignmentDisposable
            {
                Disposable = Disposable.Create(() => GrpcChannel.ShutdownAsync())
            };
        }

        #region Fields etc
        private readonly SingleAssignmentDisposable disposable;

        public string RepositoryKey { get; }

        public Uri ServiceUri { get; }

        public Channel GrpcChannel { get; }

        public bool IsDisposed
        {
            get { return disposable.IsDisposed; }
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            disposable.Dispose();
        }
        #endregion

        public override string ToString()
        {
            return $"{ServiceUri}: {GrpcChannel.State}";
        }
    }
}
