
/*
 * Registers the Envelope, Fault and Fault1 types for SOAP conversion, exposing one shared resolver
 * instance.
 */
namespace Alririo.Xml.Security
{
    public class SoapTypeResolver : XmlTypeResolver
    {
        public SoapTypeResolver()
        {
            Register<Envelope>();
            Register<Fault>();
            Register<Fault1>();
        }

        public static readonly IXmlTypeResolver Instance = new SoapTypeResolver();
    }
}
