/*
 * Caches one gRPC client channel per host and port, keyed by
 * GrpcClientChannel.CreateRepositoryKey, so callers asking for the same endpoint share a channel.
 * The async path waits for the first channel that WaitChannel emits before caching it, while the
 * sync path builds one from the factory directly; both go through the shared repo. Release passes
 * the channel's key back to repo, and Dispose calls Dispose on the repository's value collection.
 */
using Alririo.Diagnostics;
using Alririo.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Alririo.Grpc.Client
{
    public class GrpcChannelRepository : IGrpcClientChannelRepository
    {
        public async Task<IGrpcClientChannel> GetClientChannelAsync(Uri uri,
                                                                    IGrpcChannelFactory channelFactory)
        {
            {
                string key = GrpcClientChannel.CreateRepositoryKey(uri);

                // The lookup and the later add are separated by an await, so two concurrent calls
                // for one key can both create a channel: the first one added is kept.
                if (repo.TryGetValue(key, out IGrpcClientChannel channel))
                {
                    return channel;
                }

                channel = await GrpcClientChannel.WaitChannel(uri, channelFactory).FirstAsync();

                var cached = repo.GetOrAdd(key, _ => channel);

                // The channel this call built lost the race to another call, so it is shut down
                // here and the cached one is returned instead.
                if (!ReferenceEquals(cached, channel))
                {
                    channel.Dispose();
                }

                return cached;
            }
        }

        /// <summary>
        /// Unlike the async path, this does not wait for the channel: the factory builds it right
        /// away, and the delegate is only given to repo for a key it does not yet hold.
        /// </summary>
        public IGrpcClientChannel GetClientChannel(Uri uri,
                                                   IGrpcChannelFactory channelFactory)
        {
            return repo.GetOrAdd(GrpcClientChannel.CreateRepositoryKey(uri),
                                 key => new GrpcClientChannel(uri, channelFactory));
        }

        public void Release(IGrpcClientChannel channel)
        {
            repo.Release(channel.RepositoryKey);
        }

        #region IDisposable
        public void Dispose()
        {
            TraceMT.WriteLine(">> GrpcChannelRepository.Dispose()");

            repo.Values.Dispose();

            TraceMT.WriteLine("<< GrpcChannelRepository.Dispose()");
        }
        #endregion

        #region IEnumerable<IGrpcClientChannel> etc
        public IEnumerator<IGrpcClientChannel> GetEnumerator()
        {
            return repo.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion

        /// <summary>
        /// Keyed by lower-case host:port, so URIs that differ only in scheme, path or host case
        /// share one entry.
        /// </summary>
        private readonly Collections.Repository<string, IGrpcClientChannel> repo =
            new Collections.Repository<string, IGrpcClientChannel>();
    }
}
