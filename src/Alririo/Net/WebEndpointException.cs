using System;
using System.Net;

namespace Alririo.Net
{
    /// <summary>
    /// Exception raised by WebEndpointClient for interrogation of inner <see cref="HttpWebResponse"/>.
    /// </summary>

    public sealed class WebEndpointException : Exception
    {
        public WebEndpointException(WebException innerException, string content) : base(String.Empty, innerException)
        {
            Content = content;
        }

        public HttpWebResponse Response => WebException.Response as HttpWebResponse;

        public string Content { get; }

        WebException WebException => (WebException)InnerException;
    }
}
