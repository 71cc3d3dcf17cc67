/*
 * Pairs the s11 and s12 prefixes with the namespaces declared on the Envelope and Envelope1
 * serialization types. It also groups them into serializer namespace sets: both together, or s11
 * alone.
 */
using System.Xml;
using System.Xml.Serialization;


namespace Alririo.Xml.Security
{
    public static class SoapNamespaces
    {
        public static readonly XmlQualifiedName S11 = new XmlQualifiedName("s11", XmlReflection.GetTypeNamespace<Envelope>());
        public static readonly XmlQualifiedName S12 = new XmlQualifiedName("s12", XmlReflection.GetTypeNamespace<Envelope1>());

        public static readonly XmlSerializerNamespaces All = new XmlSerializerNamespaces(new[] { S11, S12 });
        public static readonly XmlSerializerNamespaces Envelope = new XmlSerializerNamespaces(new[] { S11 });
    }
}
