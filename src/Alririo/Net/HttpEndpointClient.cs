using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

using Alririo.Diagnostics;

namespace Alririo.Net
{
    /// <summary>
    /// See https://github.com/dotnet/corefx/issues/26141
    /// </summary>
    
    public class HttpEndpointClient : IEndpointClient
    {
        readonly HttpClient httpClient;

        public HttpEndpointClient(EndpointSettings settings)
        {
            HttpClientHandler handler = null;

            if (!settings.UseProxy)
            {
                handler = new HttpClientHandler { UseProxy = settings.UseProxy };
            }

            if (settings.SkipSsl)
            {
                handler = handler ?? new HttpClientHandler();
                handler.ServerCertificateCustomValidationCallback = DangerousAcceptAnyServerCertificateValidator;
            }

            if (handler == null)
            {
                httpClient = new HttpClient();
            }
            else
            {
                httpClient = new HttpClient(handler, disposeHandler: true);
            }

            httpClient.Timeout = TimeSpanEx.DebugAware(TimeSpan.FromMinutes(10.0));
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("text/xml"));
        }

        public IObservable<IResponse> Download(string url)
        {
            throw new NotSupportedException();
        }

        public IObservable<IResponse> Upload(string url, Func<IRequest> requestFactory, string method = null)
        {
            return Observable.FromAsync<IResponse>(ct => UploadAsync(url, requestFactory, ct));
        }

        public async Task<IResponse> UploadAsync(string url, Func<IRequest> requestFactory, CancellationToken cancellationToken)
        {
            var request = requestFactory();

            var content = new StringContent(request.Data, Encoding.UTF8, "text/xml");

            var response = await httpClient.PostAsync(url, content, cancellationToken);
            var responseContent = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                throw new HttpEndpointException(response, responseContent);
            }

            return new Response(responseContent, request.Context);
        }

        public void Dispose()
        {
            httpClient.Dispose();
        }

        static bool DangerousAcceptAnyServerCertificateValidator(HttpRequestMessage message, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            TraceMT.WriteLine($"#### HttpServiceClient.{nameof(DangerousAcceptAnyServerCertificateValidator)}({sslPolicyErrors})");

            return true;
        }
    }
}
