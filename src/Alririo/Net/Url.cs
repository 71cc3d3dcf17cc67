using System;
using Alririo.Net;

namespace Alririo.Net
{
    [Obsolete("Use BaseUri instead")]
    public class Url : BaseUri
    {
        public Url()
        {
        }

        public Url(string url) : base(url)
        {
        }

        public Url(string authority, bool secure) : base(authority, secure)
        {
        }

        /// <summary>
        /// Both properties return the matching BaseUri value, HttpUrl or WsUrl.
        /// </summary>
        public string Http => HttpUrl;

        public string WebSocket => WsUrl;
    }
}
