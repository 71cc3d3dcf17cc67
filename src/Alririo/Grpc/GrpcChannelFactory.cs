/*
 * Creates gRPC channels from a URI's host and port with fixed credentials. When bypassProxy is
 * set, it first clears the process proxy settings so the target is reached directly.
 */
using System;
using Grpc.Core;

namespace Alririo.Grpc
{
	public class GrpcChannelFactory : IGrpcChannelFactory
	{
		public GrpcChannelFactory(bool bypassProxy, ChannelCredentials credentials)
		{
			BypassProxy = bypassProxy;
			Credentials = credentials;
		}

		public static readonly IGrpcChannelFactory Default = new GrpcChannelFactory(bypassProxy: true, ChannelCredentials.Insecure);

		public bool BypassProxy { get; }
		public ChannelCredentials Credentials { get; }

		public Channel Create(Uri uri)
		{
			if (BypassProxy)
				BypassLocalProxy(uri);

			return new Channel(uri.Host, uri.Port, Credentials);
		}

		static void BypassLocalProxy(Uri uri)
		{
			string noProxy = uri.Scheme	+ Uri.SchemeDelimiter + uri.Authority;

			Environment.SetEnvironmentVariable("HTTP_PROXY", null);
			Environment.SetEnvironmentVariable("NO_PROXY", noProxy);
		}
	}
}
