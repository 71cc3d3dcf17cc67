using System;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using System.Reactive.Linq;

namespace Alririo
{
    using Reactive;
    using Reactive.Linq;

    public static class WebClientExtensions
    {
        public static IObservable<string> DownloadStringObservable(this WebClient self, string url)
        {
            // Nothing starts until subscription. Unsubscribing cancels the token, which calls
            // CancelAsync on the WebClient.
            return Observable.FromAsync(ct => self.DownloadStringTaskAsync(url, ct));
        }

        public static IObservable<string> UploadStringObservable(this WebClient self, string url, Func<string> getData, string method = null)
        {
            return
                Observable
                    .FromAsync(ct => self.UploadStringTaskAsync(url, method, getData(), ct))
                    .Trace();
        }

        public static async Task<string> DownloadStringTaskAsync(
            this WebClient self,
            string url,
            CancellationToken cancellationToken)
        {
            // CancelAsync stops whatever operation is pending on this WebClient.
            var ctRegistration = cancellationToken.Register(self.CancelAsync);

            try
            {
                return await self.DownloadStringTaskAsync(url);
            }
            finally
            {
                // Disposing the registration stops a later cancel of a reused token from aborting
                // other requests on this client.
                ctRegistration.Dispose();
            }
        }

        public static async Task<string> UploadStringTaskAsync(
            this WebClient self,
            string url,
            string method,
            string data,
            CancellationToken cancellationToken)
        {
            var ctRegistration = cancellationToken.Register(self.Cancel);

            try
            {
                return await self.UploadStringTaskAsync(url, method, data);
            }
            finally
            {
                ctRegistration.Dispose();
            }
        }

        private static void Cancel(this WebClient self)
        {
            self.CancelAsync();
        }
    }
}
