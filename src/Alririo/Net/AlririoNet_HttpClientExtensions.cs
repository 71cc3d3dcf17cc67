/*
 * Extension methods on HttpClient. One derives a WebSocket address from the client's base address.
 * Four GetObservable overloads wrap GetAsync in Rx Observable.FromAsync, so no request is sent
 * until something subscribes. Each subscription sends its own GET, and unsubscribing cancels it
 * through the token passed to GetAsync.
 */
using System;
using System.Net.WebSockets;
using Alririo;

namespace System.Net.Http
{
    public static class AlririoNet_HttpClientExtensions
    {
        public static string WebSocketBaseAddress(this HttpClient httpClient)
        {
            // Only the host and port of BaseAddress are kept. The scheme is fixed to ws and any
            // path is dropped.
            return $"ws://{httpClient.BaseAddress.Host}:{httpClient.BaseAddress.Port}";
        }

        public static IObservable<HttpResponseMessage> GetObservable(this HttpClient httpClient, string uri)
        {
            return Reactive.Linq.Observable.FromAsync(ct => httpClient.GetAsync(uri, ct));
        }

        public static IObservable<HttpResponseMessage> GetObservable(this HttpClient httpClient, Uri uri)
        {
            return Reactive.Linq.Observable.FromAsync(ct => httpClient.GetAsync(uri, ct));
        }

        public static IObservable<HttpResponseMessage> GetObservable(this HttpClient httpClient, string uri, HttpCompletionOption option)
        {
            return Reactive.Linq.Observable.FromAsync(ct => httpClient.GetAsync(uri, option, ct));
        }

        public static IObservable<HttpResponseMessage> GetObservable(this HttpClient httpClient, Uri uri, HttpCompletionOption option)
        {
            return Reactive.Linq.Observable.FromAsync(ct => httpClient.GetAsync(uri, option, ct));
        }
    }
}
