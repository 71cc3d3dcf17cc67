/*
 * Maps SOAP envelopes, SOAP faults and WS-Security header parts to classes that XmlSerializer can
 * write and read, with every namespace taken from constants. Most containers (Header, Body,
 * Security, KeyInfo, SecurityTokenReference) keep their children as raw XmlElement arrays, so each
 * child is converted on its own with its own class and then placed in or taken from that array.
 * Only the leaf types map attributes and text directly, such as token values, wsu Id attributes
 * and base64 signature bytes. A choice among sibling elements is settled either by the runtime
 * type of an item or by a parallel enum array naming each item.
 */
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

// XmlSerializer classes of the SOAP 1.1/1.2, WS-Security 1.0/1.1, XML Encryption and XML Signature
// elements that SoapBuilder and SoapParser build and read (the members they use).
namespace Alririo.Xml.Security
{
    /// <summary>
    /// Namespace URIs are kept as constants because attribute arguments accept only compile-time
    /// values; every XmlType and XmlRoot below takes its namespace from here.
    /// </summary>
    internal static class XmlNs
    {
        public const string Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// SOAP 1.2 namespace, used only by Envelope1 and Fault1; Envelope, Header, Body, Fault and
        /// detail all carry the 1.1 namespace.
        /// </summary>
        public const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        public const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        /// <summary>
        /// WS-Security 1.1 namespace; only SignatureConfirmationType lives in it, while its Id
        /// attribute stays in wsu.
        /// </summary>
        public const string Wsse11 = "http://docs.oasis-open.org/wss/oasis-wss-wssecurity-secext-1.1.xsd";
        public const string Xenc = "http://www.w3.org/2001/04/xmlenc#";
        public const string Ds = "http://www.w3.org/2000/09/xmldsig#";
    }

    /// <summary>
    /// X.509 token profile URIs, the kind of text carried by the ValueType attributes of
    /// BinarySecurityTokenType, KeyIdentifierType and ReferenceType2.
    /// </summary>
    public static class X509TokenProfile
    {
        public const string SubjectKey = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509SubjectKeyIdentifier";
        public const string X509v3 = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3";
    }

    /// <summary>
    /// SOAP 1.1 envelope root. Header and Body are matched by name in the SOAP 1.1 namespace; any
    /// other child lands in Any and any other attribute in AnyAttr, so unknown content survives a
    /// read and write instead of being dropped.
    /// </summary>
    [XmlType(Namespace = XmlNs.Soap11)]
    [XmlRoot(Namespace = XmlNs.Soap11, IsNullable = false)]
    public class Envelope
    {
        /// <summary>
        /// A null Header is left out on writing; on reading it stays null when the envelope has no
        /// Header element.
        /// </summary>
        public Header Header { get; set; }
        public Body Body { get; set; }
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = XmlNs.Soap11)]
    public class Header
    {
        /// <summary>
        /// Header blocks stay raw elements: a Security block can be read by deserializing its
        /// XmlElement as SecurityHeaderType, and written by turning such an object into an
        /// XmlElement and putting it here.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    [XmlType(Namespace = XmlNs.Soap11)]
    public class Body
    {
        /// <summary>
        /// The payload stays an XmlElement so its root name can be looked up in an IXmlTypeResolver
        /// before it is turned into a typed object.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// SOAP 1.1 fault. Form Unqualified writes its four children without a namespace, even though
    /// the Fault element itself is in the SOAP 1.1 namespace.
    /// </summary>
    [XmlType(Namespace = XmlNs.Soap11)]
    [XmlRoot(Namespace = XmlNs.Soap11, IsNullable = false)]
    public class Fault
    {
        /// <summary>
        /// Read and written as QName text of the form prefix:local, whose prefix resolves against
        /// the namespace declarations in scope.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public XmlQualifiedName faultcode { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public string faultstring { get; set; }
        [XmlElement(Form = XmlSchemaForm.Unqualified, DataType = "anyURI")] public string faultactor { get; set; }
        /// <summary>
        /// The lowercase name detail matches the SOAP 1.1 fault child; its contents stay raw in
        /// Any.
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)] public detail detail { get; set; }
    }

    [XmlType(Namespace = XmlNs.Soap11)]
    public class detail
    {
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// SOAP 1.2 envelope. Its class name differs from Envelope, so XmlType and XmlRoot supply the
    /// element name Envelope; Header and Body are not separate properties and arrive as raw
    /// elements in Any.
    /// </summary>
    [XmlType("Envelope", Namespace = XmlNs.Soap12)]
    [XmlRoot("Envelope", Namespace = XmlNs.Soap12, IsNullable = false)]
    public class Envelope1
    {
        [XmlAnyElement] public XmlElement[] Any { get; set; }
    }

    /// <summary>
    /// SOAP 1.2 fault with only its Detail child mapped; on reading, the serializer passes over the
    /// other children of Fault.
    /// </summary>
    [XmlType("Fault", Namespace = XmlNs.Soap12)]
    [XmlRoot("Fault", Namespace = XmlNs.Soap12, IsNullable = false)]
    public class Fault1
    {
        public detail1 Detail { get; set; }
    }

    /// <summary>
    /// The wsse Security header block. Every child, such as a BinarySecurityToken or a Timestamp,
    /// stays a raw XmlElement in Any and is converted with its own class.
    /// </summary>
    [XmlType(Namespace = XmlNs.Wsse)]
    [XmlRoot("Security", Namespace = XmlNs.Wsse, IsNullable = false)]
    public class SecurityHeaderType
    {
        [XmlAnyElement] public XmlElement[] Any { get; set; }
        [XmlAnyAttribute] public XmlAttribute[] AnyAttr { get; set; }
    }

    /// <summary>
    /// A binary token whose base64 text is kept as a string in Value, not decoded, so it is written
    /// back exactly as it was set.
    /// </summary>
    [XmlType(Namespace = XmlNs.Wsse)]
    [XmlRoot("BinarySecurityToken", Namespace = XmlNs.Wsse, IsNullable = false)]
    public class BinarySecurityTokenType
    {
        /// <summary>
        /// Qualified in the wsu namespace, so it is written as a prefixed wsu Id attribute; a
        /// ReferenceType2.URI of the form #id can then point at this token.
        /// </summary>
        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = XmlNs.Wsu)] public string Id { get; set; }
        [XmlAttribute] public string ValueType { get; set; }
        [XmlAttribute] public string EncodingType { get; set; }
        [XmlText] public string Value { get; set; }
    }

    [XmlType(Namespace = XmlNs.Wsse)]
    [XmlRoot("KeyIdentifier", Namespace = XmlNs.Wsse, IsNullable = false)]
    public class KeyIdentifierType
    {
        [XmlAttribute] public string ValueType { get; set; }
        [XmlAttribute] public string EncodingType { get; set; }
        /// <summary>
        /// Identifier text is kept unparsed; the EncodingType and ValueType attributes are left out
        /// when null.
        /// </summary>
        [XmlText] public string Value { get; set; }
    }

    [XmlType(Namespace = XmlNs.Wsse)]
    [XmlRoot("SecurityTokenReference", Namespace = XmlNs.Wsse, IsNullable = false)]
    public class SecurityTokenReferenceType
    {
        /// <summary>
        /// The child, such as a Reference or a KeyIdentifier, stays raw here and is read separately
        /// with ReferenceType2 or KeyIdentifierType.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Items { get; set; }
    }

    /// <summary>
    /// The C# name ReferenceType2 avoids a clash with ReferenceType1; both map the XML type name
    /// ReferenceType and are told apart by namespace, Wsse here and Xenc there.
    /// </summary>
    [XmlType("ReferenceType", Namespace = XmlNs.Wsse)]
    [XmlRoot("Reference", Namespace = XmlNs.Wsse, IsNullable = false)]
    public class ReferenceType2
    {
        /// <summary>
        /// anyURI text; for example #token-1 points at the element whose wsu Id is token-1.
        /// </summary>
        [XmlAttribute(DataType = "anyURI")] public string URI { get; set; }
        [XmlAttribute] public string ValueType { get; set; }
    }

    [XmlType(Namespace = XmlNs.Wsse)]
    public class UsernameTokenType
    {
    }

    [XmlType(Namespace = XmlNs.Wsu)]
    [XmlRoot("Timestamp", Namespace = XmlNs.Wsu, IsNullable = false)]
    public class TimestampType
    {
        /// <summary>
        /// Kept as strings, so the exact text survives a round trip; ToXmlString in
        /// AlririoXml_Extensions produces the UTC millisecond form that fits here.
        /// </summary>
        public AttributedDateTime Created { get; set; }
        public AttributedDateTime Expires { get; set; }
        /// <summary>
        /// Form Qualified with no explicit namespace puts the attribute in the type's own wsu
        /// namespace.
        /// </summary>
        [XmlAttribute(Form = XmlSchemaForm.Qualified)] public string Id { get; set; }
    }

    [XmlType(Namespace = XmlNs.Wsu)]
    public class AttributedDateTime
    {
        [XmlText] public string Value { get; set; }
    }

    [XmlType(Namespace = XmlNs.Wsse11)]
    [XmlRoot("SignatureConfirmation", Namespace = XmlNs.Wsse11, IsNullable = false)]
    public class SignatureConfirmationType
    {
        /// <summary>
        /// Base64 attribute holding the confirmed signature bytes; a null array leaves the
        /// attribute out.
        /// </summary>
        [XmlAttribute(DataType = "base64Binary")] public byte[] Value { get; set; }
        [XmlAttribute(Form = XmlSchemaForm.Qualified, Namespace = XmlNs.Wsu)] public string Id { get; set; }
    }

    /// <summary>
    /// Common shape of EncryptedKey and EncryptedData; it is abstract, so only those two subclasses
    /// are ever serialized.
    /// </summary>
    [XmlType(Namespace = XmlNs.Xenc)]
    public abstract class EncryptedType
    {
        public EncryptionMethodType EncryptionMethod { get; set; }
        /// <summary>
        /// KeyInfo is written in the XML Signature namespace, though the surrounding type is in XML
        /// Encryption.
        /// </summary>
        [XmlElement(Namespace = XmlNs.Ds)] public KeyInfoType KeyInfo { get; set; }
        public CipherDataType CipherData { get; set; }
        [XmlAttribute(DataType = "ID")] public string Id { get; set; }
        [XmlAttribute(DataType = "anyURI")] public string Type { get; set; }
    }

    [XmlType(Namespace = XmlNs.Xenc)]
    [XmlRoot("EncryptedKey", Namespace = XmlNs.Xenc, IsNullable = false)]
    public class EncryptedKeyType : EncryptedType
    {
        /// <summary>
        /// Lists the data or keys this key is used for; a null value omits the ReferenceList
        /// element.
        /// </summary>
        public ReferenceList ReferenceList { get; set; }
    }

    [XmlType(Namespace = XmlNs.Xenc)]
    [XmlRoot("EncryptedData", Namespace = XmlNs.Xenc, IsNullable = false)]
    public class EncryptedDataType : EncryptedType
    {
    }

    [XmlType(Namespace = XmlNs.Xenc)]
    public class EncryptionMethodType
    {
        [XmlAttribute(DataType = "anyURI")] public string Algorithm { get; set; }
    }

    [XmlType(Namespace = XmlNs.Xenc)]
    public class CipherDataType
    {
        /// <summary>
        /// The runtime type picks the element: a byte[] is written as CipherValue in base64 and a
        /// CipherReferenceType as CipherReference; any other type fails to serialize.
        /// </summary>
        [XmlElement("CipherReference", typeof(CipherReferenceType))]
        [XmlElement("CipherValue", typeof(byte[]), DataType = "base64Binary")]
        public object Item { get; set; }
    }

    [XmlType(Namespace = XmlNs.Xenc)]
    public class CipherReferenceType
    {
        [XmlAttribute(DataType = "anyURI")] public string URI { get; set; }
    }

    /// <summary>
    /// Both child kinds share ReferenceType1, so the item type cannot say which element to write;
    /// ItemsElementName is the parallel array that does. Items[i] is named by ItemsElementName[i]:
    /// {r1, r2} with {DataReference, KeyReference} writes one of each, so both arrays must have the
    /// same length.
    /// </summary>
    [XmlType(AnonymousType = true, Namespace = XmlNs.Xenc)]
    public class ReferenceList
    {
        [XmlElement("DataReference", typeof(ReferenceType1))]
        [XmlElement("KeyReference", typeof(ReferenceType1))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public ReferenceType1[] Items { get; set; }

        /// <summary>
        /// XmlIgnore keeps the selector array itself out of the XML; the serializer fills it while
        /// reading and consults it while writing.
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore]
        public ItemsChoiceType3[] ItemsElementName { get; set; }
    }

    [XmlType("ReferenceType", Namespace = XmlNs.Xenc)]
    public class ReferenceType1
    {
        [XmlAttribute(DataType = "anyURI")] public string URI { get; set; }
    }

    /// <summary>
    /// Member names must equal the element names in ReferenceList; IncludeInSchema false keeps the
    /// enum out of generated schemas.
    /// </summary>
    [XmlType(Namespace = XmlNs.Xenc, IncludeInSchema = false)]
    public enum ItemsChoiceType3
    {
        DataReference,
        KeyReference
    }

    [XmlType(Namespace = XmlNs.Ds)]
    [XmlRoot("KeyInfo", Namespace = XmlNs.Ds, IsNullable = false)]
    public class KeyInfoType
    {
        /// <summary>
        /// KeyInfo contents, such as a SecurityTokenReference, stay raw here.
        /// </summary>
        [XmlAnyElement] public XmlElement[] Items { get; set; }
        [XmlAttribute(DataType = "ID")] public string Id { get; set; }
    }

    /// <summary>
    /// Only SignatureValue, KeyInfo and Id are mapped; on reading, the other children of Signature
    /// are passed over.
    /// </summary>
    [XmlType(Namespace = XmlNs.Ds)]
    [XmlRoot("Signature", Namespace = XmlNs.Ds, IsNullable = false)]
    public class SignatureType
    {
        public SignatureValueType SignatureValue { get; set; }
        public KeyInfoType KeyInfo { get; set; }
        [XmlAttribute(DataType = "ID")] public string Id { get; set; }
    }

    [XmlType(Namespace = XmlNs.Ds)]
    public class SignatureValueType
    {
        /// <summary>
        /// Signature bytes as base64 element text; Id is an attribute of the same SignatureValue
        /// element.
        /// </summary>
        [XmlText(DataType = "base64Binary")] public byte[] Value { get; set; }
        [XmlAttribute(DataType = "ID")] public string Id { get; set; }
    }
}
