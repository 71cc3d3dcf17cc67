/*
 * Holds the service URI and channel repository shared by the application and its handlers, and
 * collects disposables to release together. The URI's port is replaced whenever a client channel
 * is obtained or a server port is registered, and ServiceName is derived from the current URI.
 * Server hosts, channel releases and other deferred items go into one composite that Dispose
 * releases.
 */
using System;
using Alririo;
using Alririo.ConsoleUI;
using Alririo.Grpc.Client;
using Alririo.Diagnostics;
using System.Threading.Tasks;
using System.Reactive.Disposables;
using System.Threading;

namespace Alririo.Grpc
{
	public class GrpcClientServerBinder : IGrpcClientServerBinder
	{
		public GrpcClientServerBinder(Uri uri, IGrpcClientChannelRepository channelRepository)
		{
			this.uri = uri;

			ChannelRepository = channelRepository;
		}

		public Uri Uri => uri;
		public string ServiceName => Uri.ServiceName();
		public IGrpcClientChannelRepository ChannelRepository { get; }

		public T CreateServerHost<T>(Func<T> serverHostFactory) where T : IDisposable
		{
			TraceMT.WriteLine($">>>> { nameof(GrpcClientServerBinder) }[{ this }].{ nameof(CreateServerHost) }");
			try
			{
				T serverHost = serverHostFactory();
				// The host is disposed together with the binder, so callers should not dispose it
				// themselves.
				DeferDispose(serverHost);
				return serverHost;
			}
			finally
			{
				TraceMT.WriteLine($"<<<< { nameof(GrpcClientServerBinder) }[{ this }].{ nameof(CreateServerHost) }");
			}
		}

		public async Task<T> CreateClientHost<T>(Func<Client.IGrpcClientChannel, T> clientHostFactory, Func<Uri, global::Grpc.Core.Channel> channelFactory = null)
		{
			TraceMT.WriteLine($">>>> { nameof(GrpcClientServerBinder) }[{ this }].{ nameof(CreateClientHost) }");
			try
			{
				Client.IGrpcClientChannel channel = await CreateClientChannelAsync();
				// Printed after the channel is acquired, so it shows the port taken from that
				// channel.
				Con.WriteLine(ConsoleColor.Yellow, $"Uri = { Uri }");
				return clientHostFactory(channel);
			}
			finally
			{
				TraceMT.WriteLine($"<<<< { nameof(GrpcClientServerBinder) }[{ this }].{ nameof(CreateClientHost) }");
			}
		}

		public async Task<Client.IGrpcClientChannel> CreateClientChannelAsync()
		{
			Client.IGrpcClientChannel channel = await ChannelRepository.GetClientChannelAsync(Uri);

			// The binder adopts the channel's actual port, and each call adds its own release
			// entry, so every acquired channel is released once at disposal.
			UpdateUri(channel.ServiceUri.Port);
			DeferDispose(Disposable.Create(() => ChannelRepository.Release(channel)));

			return channel;
		}

		public void RegisterServerPort(int port)
		{
			// The URI is updated before registering, so ServiceName and later readers see the
			// registered port.
			UpdateUri(port);

			GrpcSettings.Register(ServiceName, port);
		}

		public override string ToString()
		{
			return Uri.ToString();
		}

		/// <summary>
		/// Once the binder is disposed, CompositeDisposable.Add disposes the item at once instead
		/// of storing it.
		/// </summary>
		public void DeferDispose(IDisposable disposable)
		{
			this.disposable.Add(disposable);
		}

		public void Dispose()
		{
			// The guard skips tracing on repeated calls; the composite itself ignores a second
			// Dispose.
			if (!disposable.IsDisposed)
			{
				TraceMT.WriteLine($">> { nameof(GrpcClientServerBinder) }[{ this }].{ nameof(Dispose) }()");

				disposable.Dispose();

				TraceMT.WriteLine($"<< { nameof(GrpcClientServerBinder) }[{ this }].{ nameof(Dispose) }()");
			}
		}

		void UpdateUri(int port)
		{
			// The new URI is built by WithPort from the current one and published with an atomic
			// exchange.
			Interlocked.Exchange(ref uri, Uri.WithPort(port));
		}

		Uri uri;
		readonly CompositeDisposable disposable = new CompositeDisposable();
	}
}
