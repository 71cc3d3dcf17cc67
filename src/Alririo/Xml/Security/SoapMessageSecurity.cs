/*
 * Builds the Base64Binary encoding-type URI by appending its fragment to the message security
 * namespace.
 */
namespace Alririo.Xml.Security
{
    public static class SoapMessageSecurity
    {
        private const string Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0";
        private const string Base64EncodingId    = "#Base64Binary";

        public static string Base64Encoding => Namespace + Base64EncodingId;
    }
}
