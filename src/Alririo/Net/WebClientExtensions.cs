/*
 * Wraps WebClient's task-based string download and upload as observables that yield response
 * objects. Each observable is built with Observable.FromAsync, which runs the task helper once per
 * subscription and passes it a token that is cancelled on unsubscribe. The helpers tie that token
 * to CancelAsync on the client, so disposing a subscription aborts the request in flight.
 */
using System;
using System.Net;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

using Alririo.Diagnostics;
using Alririo.Reactive.Linq;

namespace Alririo.Net
{
    public static class WebClientExtensions
    {
        public static IObservable<IResponse> DownloadStringObservable(this WebClient self, string url)
        {
            // Each subscription starts its own download, since FromAsync calls the lambda again
            // for every subscriber.
            return Observable.FromAsync<IResponse>(ct => self.DownloadStringTaskAsync(url, ct));
        }

        public static IObservable<IResponse> UploadStringObservable(this WebClient self, string url, Func<IRequest> requestFactory, string method)
        {
            return Observable

            .FromAsync<IResponse>(ct => self.UploadStringTaskAsync(url, method, requestFactory, ct))

            .Trace(nameof(UploadStringObservable));
        }

        public static async Task<IResponse> DownloadStringTaskAsync(this WebClient self, string url, CancellationToken cancellationToken)
        {
            // If the token is already cancelled, Register runs CancelAsync at once. Disposing the
            // registration in finally stops a late cancellation from aborting a later request on
            // the same client.
            var ctRegistration = cancellationToken.Register(self.CancelAsync);

            try
            {
                // This calls the framework's single-argument overload, not this extension.
                return new Response(await self.DownloadStringTaskAsync(url));
            }
            finally
            {
                ctRegistration.Dispose();
            }
        }

        public async static Task<IResponse> UploadStringTaskAsync(this WebClient self, string url, string method, Func<IRequest> requestFactory, CancellationToken cancellationToken)
        {
            var ctRegistration = cancellationToken.Register(self.CancelAsync);

            try
            {
                // The factory runs per call, after cancellation is wired up, and the request's
                // Context is carried into the Response alongside the reply body.
                var request = requestFactory();
                var responseString = await self.UploadStringTaskAsync(url, method, request.Data);
                return new Response(responseString, request.Context);
            }
            finally
            {
                ctRegistration.Dispose();
            }
        }

        static void Cancel_(this WebClient self)
        {
            // Terminate any outstanding upload (so we can gracefully complete the logical hierarchy).

            self.CancelAsync();
        }
    }
}
