
/*
 * Shared converter for SOAP envelope types, resolved through SoapTypeResolver in the envelope
 * namespace.
 */
namespace Alririo.Xml.Security
{
    public class SoapTypeConverter : XmlTypeAnonymousConverter
    {
        private SoapTypeConverter()
            : base(SoapTypeResolver.Instance, SoapNamespaces.Envelope, true)
        {
        }

        public static readonly SoapTypeConverter Instance = new();
    }
}
