using System.Xml;
using System.Xml.Serialization;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// Defines standard XML namespaces and namespace abbreviations
    /// used by WS-Security specifications and implementations.
    /// </summary>
    public static class WsseNamespaces
    {
        /// <summary>
        /// These three namespaces are read from the generated types' XmlType attributes, so each
        /// prefix stays bound to the namespace the serializer actually emits for those types.
        /// </summary>
        public static readonly XmlQualifiedName Wsu = new XmlQualifiedName("wsu", XmlReflection.GetTypeNamespace<TimestampType>());
        public static readonly XmlQualifiedName Wsse = new XmlQualifiedName("wsse", XmlReflection.GetTypeNamespace<UsernameTokenType>());
        public static readonly XmlQualifiedName Wsse11 = new XmlQualifiedName("wsse11", XmlReflection.GetTypeNamespace<SignatureConfirmationType>());
        /// <summary>
        /// The last three are fixed W3C namespaces for encryption, exclusive canonicalization and
        /// signature.
        /// </summary>
        public static readonly XmlQualifiedName Xenc = new XmlQualifiedName("xenc", "http://www.w3.org/2001/04/xmlenc#");
        public static readonly XmlQualifiedName Ec = new XmlQualifiedName("ec", "http://www.w3.org/2001/10/xml-exc-c14n#");
        public static readonly XmlQualifiedName Ds = new XmlQualifiedName("ds", "http://www.w3.org/2000/09/xmldsig#");

        /// <summary>
        /// Gets the namespaces used by the declared and standard .NET types that
        /// support generation or consumption of WS-Security envelopes.
        /// </summary>
        public static readonly XmlSerializerNamespaces All = new XmlSerializerNamespaces(new[] { Wsu, Wsse, Wsse11, Xenc, Ds, Ec });

        /// <summary>
        /// Security declares only wsu and wsse, so serializing with it emits just those two prefix
        /// declarations.
        /// </summary>
        public static readonly XmlSerializerNamespaces Security = new XmlSerializerNamespaces(new[] { Wsu, Wsse });
        public static readonly XmlSerializerNamespaces SignatureConfirmation = new XmlSerializerNamespaces(new[] { Wsu, Wsse11 });
        /// <summary>
        /// Timestamp needs only the wsu prefix.
        /// </summary>
        public static readonly XmlSerializerNamespaces Timestamp = new XmlSerializerNamespaces(new[] { Wsu });
        /// <summary>
        /// Gets the namespaces used by the declared and standard .NET types that
        /// support generation or consumption of WS-Security envelopes with <c>BinarySecurityToken</c> enabled.
        /// </summary>
        public static XmlSerializerNamespaces BinarySecurityToken => Security;
        /// <summary>
        /// Reference declares only wsse, without wsu.
        /// </summary>
        public static readonly XmlSerializerNamespaces Reference = new XmlSerializerNamespaces(new[] { Wsse });
    }
}
