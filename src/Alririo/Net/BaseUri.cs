/*
 * Turns an http or https base URL, or an authority plus a secure flag, into matching HTTP and
 * WebSocket base URIs, and resolves request paths against them. The URL constructor strips the
 * scheme in Parse and chains through the private tuple constructor to the main one. The main
 * constructor normalizes the authority and builds both Uri values once.
 */
using System;
using JetBrains.Annotations;

namespace Alririo.Net
{
    /// <summary>
    /// Encapsulates HTTP Endpoint (e.g. http://localhost:1234)
    /// </summary>
    /// Factories a URI from a path (e.g. /quotes/live/EUR-USD)
    public class BaseUri
    {
        private readonly string authority;
        private readonly bool secure;

        public BaseUri() : this("localhost:5000", false)
        {}

        public BaseUri([NotNull] string baseUrl) : this(Parse(baseUrl))
        {}

        public BaseUri(string authority, bool secure)
        {
            // The trailing slash keeps any path inside the authority when relative paths are
            // resolved. A base ending in /api/ plus quotes resolves to /api/quotes, whereas a base
            // ending in /api would resolve to /quotes.
            this.authority = EnsureTrailingSlash(authority);
            this.secure = secure;
            Http = new Uri(HttpUrl);
            WebSocket = new Uri(WsUrl);
        }

        public Uri Http { get; }

        public Uri WebSocket { get; }

        public Uri CreateHttpUri([CanBeNull] string path) => CreateUri(Http, path);

        public Uri CreateWebSocketUri([CanBeNull] string path) => CreateUri(WebSocket, path);

        protected string HttpUrl => HttpScheme + "://" + authority;

        protected string WsUrl => WsScheme + "://" + authority;

        private BaseUri((string authority, bool secure) parsedUrl) : this(parsedUrl.authority, parsedUrl.secure)
        {} 

        private static (string, bool) Parse(string url)
        {
            if (url.StartsWith("https://"))
                return (url.Substring(8), true);

            if (url.StartsWith("http://"))
                return (url.Substring(7), false);

            throw new ArgumentException("Invalid URL: " + url);
        }

        private static string EnsureTrailingSlash(string value)
        {
            return !value.EndsWith("/") ? value + "/" : value;
        }

        private static Uri CreateUri(Uri baseUri, [CanBeNull] string path)
        {
            // Null, empty or a bare slash returns the base itself. Otherwise leading slashes are
            // removed so the path is resolved under the base instead of replacing the base's whole
            // path.
            if (string.IsNullOrEmpty(path) || path == "/")
                return baseUri;

            return new Uri(baseUri, path.TrimStart('/'));
        }

        private string HttpScheme => secure ? "https" : "http";

        private string WsScheme => secure ? "wss" : "ws";
    }
}
