using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using Alririo.Diagnostics;

namespace Alririo.Net
{
    [Obsolete("Use EndpointClientFactory instead")]
    public class WebEndpointClientProvider : IEndpointClientProvider
    {
        public static readonly IEndpointClientProvider Default = new WebEndpointClientProvider();

        static WebEndpointClientProvider()
        {
            if (ShouldSkipCertificateValidation())
            {
                // NOTE:This may not be sufficient because .BeginGetResponse() uses a different validator than .GetResponse()

                ServicePointManager.ServerCertificateValidationCallback = SkipCertificateValidation;
            }
        }

        static bool ShouldSkipCertificateValidation()
        {
            var rawSslCheck = Environment.GetEnvironmentVariable("SSL_CHECK");

            if (String.IsNullOrEmpty(rawSslCheck))
            {
                return false;
            }

            TraceMT.WriteLine("#### SSL_CHECK={0}", rawSslCheck);

            rawSslCheck = rawSslCheck.ToLowerInvariant();

            return ((rawSslCheck == "0") || (rawSslCheck == "false"));
        }

        static bool SkipCertificateValidation(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            TraceMT.WriteLine("#### WebServiceClientProvider.SkipCertificateValidation({0})", sslPolicyErrors);

            return true;
        }

        public bool SslValidation => ServicePointManager.ServerCertificateValidationCallback == null;

        public IEndpointClient CreateWebClient()
        {
            return new WebEndpointClient(EndpointSettings.Default);
        }

        public IEndpointClient CreateHttpClient()
        {
            return new HttpEndpointClient(EndpointSettings.Default);
        }
    }
}
