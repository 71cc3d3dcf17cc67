using System;
using System.Net;
using System.Net.Security;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;

namespace Alririo.Net
{
    using Diagnostics;
    
    public class WebServiceClientProvider : IEndpointClientProvider
    {
        public static readonly IEndpointClientProvider Default;
        
        /// <summary>
        /// This is false once any callback is installed, whether by this class or by other code.
        /// </summary>
        public bool SslValidation => ServicePointManager.ServerCertificateValidationCallback == null;

        public IEndpointClient CreateWebClient() => new WebServiceClient();
        public IEndpointClient CreateHttpClient() => new HttpServiceClient();

        /// <summary>
        /// This runs once, before Default is first used. The callback is process-wide, so it
        /// affects every ServicePointManager request, not only these clients.
        /// </summary>
        static WebServiceClientProvider()
        {
            Default = new WebServiceClientProvider();

            if (ShouldSkipCertificateValidation())
                ServicePointManager.ServerCertificateValidationCallback =
                    SkipCertificateValidation;
        }

        private static bool ShouldSkipCertificateValidation()
        {
            var sslCheck = Environment.GetEnvironmentVariable("SSL_CHECK");
            if (string.IsNullOrEmpty(sslCheck))
                return false;

            TraceMT.WriteLine("#### SSL_CHECK={0}", sslCheck);

            // The check ignores case. Only "0" or "false" turns validation off; any other
            // non-empty value is just traced.
            sslCheck = sslCheck.ToLowerInvariant();
            return sslCheck == "0" || sslCheck == "false";
        }

        private static bool SkipCertificateValidation(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            TraceMT.WriteLine("#### WebServiceClientProvider.SkipCertificateValidation({0})", sslPolicyErrors);
            // Every certificate is accepted whatever the policy errors; the errors are only
            // traced.
            return true;
        }
    }

    public class WebServiceClient : IEndpointClient
    {
        public WebServiceClient()
        {
            WebClient = new WebClient();
        }

        protected WebClient WebClient { get; }

        /// <summary>
        /// If the error carries a response, wraps its content into the exception info.
        /// Ignore failures.
        /// </summary>
        public static Exception TranslateException(Exception e)
        {
            if (e is WebException we && we.Response != null)
            {
                try
                {
                    // If reading the response content throws, the original exception is returned
                    // unchanged.
                    return new WebServiceClientException(we.Response.GetContent(), we);
                }
                catch
                {
                }
            }

            return e;
        }

        public virtual IObservable<string> Upload(string url, Func<string> getData, string method=null)
        {
            return WebClient.UploadStringObservable(url, getData, method);
        }

        public IObservable<string> Download(string url)
        {
            return WebClient.DownloadStringObservable(url);
        }

        public void Dispose()
        {
            // This cancels any pending async transfer before the client is released.
            WebClient.CancelAsync();
            WebClient.Dispose();
        }
    }

    [Serializable]
    public sealed class WebServiceClientException : Exception
    {
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        private WebServiceClientException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            Response = info.GetString("Response");
        }

        public WebServiceClientException(string response, WebException innerException)
            : base(string.Empty, innerException)
        {
            Response = response;
        }

        public string Response { get; }

        /// <summary>
        /// This is null when the inner exception carries no HTTP response.
        /// </summary>
        public HttpWebResponse HttpResponse => (InnerException as WebException)?.Response as HttpWebResponse;

        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Response", Response);
            base.GetObjectData(info, context);
        }
    }
}
