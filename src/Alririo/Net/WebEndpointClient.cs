/*
 * Implements an endpoint client over one WebClient, exposing upload and download as observables
 * through the WebClient extensions. The constructor sets the process-wide
 * WebRequest.DefaultWebProxy, so the last client constructed decides proxy use for every later
 * request in the process. With SkipSsl it uses a nested WebClient subclass whose own requests
 * accept any server certificate. TranslateException turns a WebException that carries a response
 * into a WebEndpointException holding the response content.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Alririo.Diagnostics;

namespace Alririo.Net
{
    public class WebEndpointClient : IEndpointClient
    {
        /// <summary>
        /// Captured once when the type initializes, before any constructor can clear it, so
        /// UseProxy can put the original proxy back.
        /// </summary>
        readonly static IWebProxy DefaultWebProxy = WebRequest.DefaultWebProxy;

        public static Exception TranslateException(Exception e)
        {
            if ((e is WebException) && ((WebException)e).Response != null)
            {
                // If reading the response content throws, the empty catch drops that error and the
                // original exception is returned instead.
                try
                {
                    return new WebEndpointException((WebException)e, ((WebException)e).Response.GetContent());
                }
                catch
                {
                }
            }

            return e;
        }

        public WebEndpointClient(EndpointSettings settings)
        {
            if (settings.UseProxy)
            {
                WebRequest.DefaultWebProxy = DefaultWebProxy;
            }
            else
            {
                WebRequest.DefaultWebProxy = null;
            }

            WebClient = settings.SkipSsl ? new SkipSslWebClient() : new WebClient();
        }

        public virtual IObservable<IResponse> Upload(string url, Func<IRequest> requestFactory, string method = null)
        {
            // A null method becomes "POST".
            return WebClient.UploadStringObservable(url, requestFactory, method ?? "POST");
        }

        public IObservable<IResponse> Download(string url)
        {
            return WebClient.DownloadStringObservable(url);
        }

        public void Dispose()
        {
            // Cancelling first aborts any pending operation before the client is disposed.
            WebClient.CancelAsync();
            WebClient.Dispose();
        }

        protected WebClient WebClient { get; }

        static bool DangerousAcceptAnyServerCertificateValidator(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Logs the policy errors, then accepts the certificate whatever they were.
            TraceMT.WriteLine($"#### WebServiceClient.{nameof(DangerousAcceptAnyServerCertificateValidator)}({sslPolicyErrors})");

            return true;
        }

        /// <summary>
        /// Accepts any server certificate on its own requests only.
        /// </summary>
        class SkipSslWebClient : WebClient
        {
            /// <summary>
            /// Setting the callback per request leaves the global ServicePointManager validation
            /// untouched for other clients.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri address)
            {
                var request = base.GetWebRequest(address);

                // Only HttpWebRequest has a per-request validation callback; other request types
                // are returned unchanged.
                if (request is HttpWebRequest httpRequest)
                {
                    httpRequest.ServerCertificateValidationCallback = DangerousAcceptAnyServerCertificateValidator;
                }

                return request;
            }
        }
    }
}
