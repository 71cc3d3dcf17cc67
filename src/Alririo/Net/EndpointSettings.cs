using System;
using Alririo.Diagnostics;

namespace Alririo.Net
{
    public class EndpointSettings
    {
        readonly public static EndpointSettings Default = new EndpointSettings();

        public EndpointSettings(bool useProxy = false, Boolean? skipSsl = null)
        {
            if (skipSsl == null)
            {
                skipSsl = GetSkipSslFromEnvironment(false);
            }

            UseProxy = useProxy;
            SkipSsl = skipSsl.Value;
        }

        public bool UseProxy { get; }
        public bool SkipSsl { get; }

        public EndpointSettings With(Boolean? useProxy = null, Boolean? skipSsl = null)
        {
            var newUseProxy = useProxy ?? UseProxy;
            var newSkipSsl = skipSsl ?? SkipSsl;

            if (newUseProxy == UseProxy && newSkipSsl == SkipSsl)
            {
                return this;
            }

            return new EndpointSettings(newUseProxy, newSkipSsl);
        }

        static bool GetSkipSslFromEnvironment(bool defaultValue = false)
        {
            var rawSslCheck = Environment.GetEnvironmentVariable("SSL_CHECK");

            if (String.IsNullOrEmpty(rawSslCheck))
            {
                return defaultValue;
            }

            TraceMT.WriteLine("#### SSL_CHECK={0}", rawSslCheck);

            rawSslCheck = rawSslCheck.ToLowerInvariant();

            return ((rawSslCheck == "0") || (rawSslCheck == "false"));
        }
    }
}
