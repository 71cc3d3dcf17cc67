using System;
using System.Net.Http;
using System.Text;
using System.Reactive.Linq;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Alririo.Net
{
    /// <summary>
    /// Sends XML bodies and asks for XML back. The ten-minute timeout covers each whole request.
    /// </summary>
    public class HttpServiceClient:HttpClient,IEndpointClient
    {
        public HttpServiceClient()
        {
            DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("text/xml"));
            Timeout = TimeSpan.FromMinutes(10);
        }

        public IObservable<string> Download(string url)
        {
            throw new NotSupportedException();
        }

        public virtual IObservable<string> Upload(string url, Func<string> getData, string method = null)
        {
            // getData runs again on every subscription. This client always POSTs, whatever method
            // is passed.
            return Observable.FromAsync(ct => UploadAsync(url, getData, ct));
        }

        public async Task<string> UploadAsync(string url, Func<string> getData, CancellationToken cancellationToken)
        {
            var content = new StringContent(getData(),Encoding.UTF8,"text/xml");
            // Non-success status codes do not throw here; their response body is returned like any
            // other.
            return await (await PostAsync(url, content, cancellationToken)).Content.ReadAsStringAsync();
        }
    }
}
