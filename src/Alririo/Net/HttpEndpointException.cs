using System;
using System.Net.Http;

namespace Alririo.Net
{
    /// <summary>
    /// Exception raised by HttpEndpointClient for non-success response status codes.
    /// </summary>
    
    public class HttpEndpointException : Exception
    {
        public HttpEndpointException(HttpResponseMessage response, string content)
        {
            Response = response;
            Content = content;
        }

        public HttpResponseMessage Response { get; }
        public string Content { get; }
    }
}
