/*
 * Each property returns a complete XML Schema document as a string, most by joining the shared
 * Head opening tag to a raw string literal that supplies the namespace attributes, the content and
 * the closing tag. The properties are computed on each access, so each read builds a new string.
 * Lax wildcards let elements and attributes from other namespaces through wherever extension is
 * allowed, while declared children keep their order and counts. Schemas that refer to their own
 * declarations bind a tns prefix to the target namespace; the others leave it out.
 */
namespace Alririo.Xml.Security.Properties
{
    /// <summary>
    /// Schema texts of the SOAP, WS-Security, XML Encryption and XML Signature namespaces, in the
    /// parts that the messages of SoapBuilder use: structure where this library relies on it, lax wildcards
    /// where the standards allow extension.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The opening schema tag ends with a space and no closing angle bracket, so each literal
        /// appended to it must supply targetNamespace and the '&gt;'. The raw literals drop the
        /// indentation of their closing quotes, so their first line continues the tag right after
        /// that space. elementFormDefault qualified puts local elements, such as Body inside
        /// soap_env12's Envelope, in the target namespace unless a form attribute says otherwise.
        /// </summary>
        private const string Head = """<xs:schema xmlns:xs="http://www.w3.org/2001/XMLSchema" elementFormDefault="qualified" """;

        /// <summary>
        /// Envelope requires Body, allows one optional Header before it and then any number of
        /// elements from other namespaces. Header children must come from a namespace other than
        /// the envelope's, while Body and detail accept any namespace. The Fault children are
        /// declared unqualified, so faultcode, faultstring, faultactor and detail carry no
        /// namespace despite the qualified default. mustUnderstand narrows xs:boolean by pattern to
        /// 0 or 1, so true and false are rejected.
        /// </summary>
        internal static string soap_env11 => Head + """
            xmlns:tns="http://schemas.xmlsoap.org/soap/envelope/" targetNamespace="http://schemas.xmlsoap.org/soap/envelope/">
              <xs:element name="Envelope">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element ref="tns:Header" minOccurs="0"/>
                    <xs:element ref="tns:Body"/>
                    <xs:any namespace="##other" minOccurs="0" maxOccurs="unbounded" processContents="lax"/>
                  </xs:sequence>
                  <xs:anyAttribute namespace="##other" processContents="lax"/>
                </xs:complexType>
              </xs:element>
              <xs:element name="Header">
                <xs:complexType>
                  <xs:sequence><xs:any namespace="##other" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence>
                  <xs:anyAttribute namespace="##other" processContents="lax"/>
                </xs:complexType>
              </xs:element>
              <xs:element name="Body">
                <xs:complexType>
                  <xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence>
                  <xs:anyAttribute namespace="##any" processContents="lax"/>
                </xs:complexType>
              </xs:element>
              <xs:attribute name="mustUnderstand">
                <xs:simpleType><xs:restriction base="xs:boolean"><xs:pattern value="0|1"/></xs:restriction></xs:simpleType>
              </xs:attribute>
              <xs:attribute name="actor" type="xs:anyURI"/>
              <xs:element name="Fault">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name="faultcode" type="xs:QName" form="unqualified"/>
                    <xs:element name="faultstring" type="xs:string" form="unqualified"/>
                    <xs:element name="faultactor" type="xs:anyURI" form="unqualified" minOccurs="0"/>
                    <xs:element name="detail" form="unqualified" minOccurs="0">
                      <xs:complexType>
                        <xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence>
                        <xs:anyAttribute namespace="##any" processContents="lax"/>
                      </xs:complexType>
                    </xs:element>
                  </xs:sequence>
                </xs:complexType>
              </xs:element>
            </xs:schema>
            """;

        /// <summary>
        /// Header and Body are local elements here, qualified through Head's default, and Envelope
        /// allows nothing after Body. Unlike the schema above, Header accepts children from any
        /// namespace, and no Fault element or mustUnderstand and actor attributes are declared, so
        /// a fault inside Body is checked only by the lax wildcard.
        /// </summary>
        internal static string soap_env12 => Head + """
            xmlns:tns="http://www.w3.org/2003/05/soap-envelope" targetNamespace="http://www.w3.org/2003/05/soap-envelope">
              <xs:element name="Envelope">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name="Header" minOccurs="0"><xs:complexType><xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence><xs:anyAttribute namespace="##other" processContents="lax"/></xs:complexType></xs:element>
                    <xs:element name="Body"><xs:complexType><xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence><xs:anyAttribute namespace="##other" processContents="lax"/></xs:complexType></xs:element>
                  </xs:sequence>
                  <xs:anyAttribute namespace="##other" processContents="lax"/>
                </xs:complexType>
              </xs:element>
            </xs:schema>
            """;

        /// <summary>
        /// Security and SecurityTokenReference share the Open type, which takes any child elements
        /// and any foreign attributes; BinarySecurityToken and KeyIdentifier hold text with
        /// optional ValueType and EncodingType URIs. Reference is empty, carrying only URI and
        /// ValueType plus foreign attributes. Children inside Open are checked lax, so a child such
        /// as a Signature is validated only when the schema for its namespace is loaded in the same
        /// set.
        /// </summary>
        internal static string wsse_secext10 => Head + """
            xmlns:tns="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd"
            targetNamespace="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd">
              <xs:complexType name="Open">
                <xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence>
                <xs:anyAttribute namespace="##other" processContents="lax"/>
              </xs:complexType>
              <xs:complexType name="EncodedString">
                <xs:simpleContent>
                  <xs:extension base="xs:string">
                    <xs:attribute name="ValueType" type="xs:anyURI"/>
                    <xs:attribute name="EncodingType" type="xs:anyURI"/>
                    <xs:anyAttribute namespace="##other" processContents="lax"/>
                  </xs:extension>
                </xs:simpleContent>
              </xs:complexType>
              <xs:element name="Security" type="tns:Open"/>
              <xs:element name="SecurityTokenReference" type="tns:Open"/>
              <xs:element name="BinarySecurityToken" type="tns:EncodedString"/>
              <xs:element name="KeyIdentifier" type="tns:EncodedString"/>
              <xs:element name="Reference">
                <xs:complexType>
                  <xs:attribute name="URI" type="xs:anyURI"/>
                  <xs:attribute name="ValueType" type="xs:anyURI"/>
                  <xs:anyAttribute namespace="##other" processContents="lax"/>
                </xs:complexType>
              </xs:element>
            </xs:schema>
            """;

        /// <summary>
        /// Binds no tns prefix because nothing refers back to its own declarations;
        /// SignatureConfirmation is empty, and its optional Value must be valid base64 to pass
        /// validation.
        /// </summary>
        internal static string wsse_secext11 => Head + """
            targetNamespace="http://docs.oasis-open.org/wss/oasis-wss-wssecurity-secext-1.1.xsd">
              <xs:element name="SignatureConfirmation">
                <xs:complexType>
                  <xs:attribute name="Value" type="xs:base64Binary"/>
                  <xs:anyAttribute namespace="##other" processContents="lax"/>
                </xs:complexType>
              </xs:element>
            </xs:schema>
            """;

        /// <summary>
        /// The global Id attribute is qualified by this namespace wherever it is referenced, as on
        /// Timestamp, Created and Expires; typed xs:ID, it rejects two elements carrying the same
        /// value in one validated document. Created and Expires are both optional and extend plain
        /// xs:string, so the schema does not check their date format.
        /// </summary>
        internal static string wsse_utility10 => Head + """
            xmlns:tns="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"
            targetNamespace="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd">
              <xs:attribute name="Id" type="xs:ID"/>
              <xs:complexType name="AttributedDateTime">
                <xs:simpleContent>
                  <xs:extension base="xs:string">
                    <xs:attribute ref="tns:Id"/>
                    <xs:anyAttribute namespace="##other" processContents="lax"/>
                  </xs:extension>
                </xs:simpleContent>
              </xs:complexType>
              <xs:element name="Timestamp">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name="Created" type="tns:AttributedDateTime" minOccurs="0"/>
                    <xs:element name="Expires" type="tns:AttributedDateTime" minOccurs="0"/>
                    <xs:any namespace="##other" minOccurs="0" maxOccurs="unbounded" processContents="lax"/>
                  </xs:sequence>
                  <xs:attribute ref="tns:Id"/>
                  <xs:anyAttribute namespace="##other" processContents="lax"/>
                </xs:complexType>
              </xs:element>
            </xs:schema>
            """;

        /// <summary>
        /// EncryptedType fixes the order: optional EncryptionMethod with a required Algorithm, then
        /// at most one element from another namespace, then the required CipherData. CipherData
        /// holds exactly one of CipherValue, checked as base64, or CipherReference with a required
        /// URI. EncryptedKey extends EncryptedType, so its optional ReferenceList and
        /// CarriedKeyName come after CipherData, and a ReferenceList needs at least one
        /// DataReference or KeyReference in any mix.
        /// </summary>
        internal static string xenc10 => Head + """
            xmlns:tns="http://www.w3.org/2001/04/xmlenc#" targetNamespace="http://www.w3.org/2001/04/xmlenc#">
              <xs:complexType name="EncryptionMethodType" mixed="true">
                <xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence>
                <xs:attribute name="Algorithm" type="xs:anyURI" use="required"/>
              </xs:complexType>
              <xs:element name="CipherData">
                <xs:complexType>
                  <xs:choice>
                    <xs:element name="CipherValue" type="xs:base64Binary"/>
                    <xs:element name="CipherReference"><xs:complexType><xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence><xs:attribute name="URI" type="xs:anyURI" use="required"/></xs:complexType></xs:element>
                  </xs:choice>
                </xs:complexType>
              </xs:element>
              <xs:complexType name="ReferenceType">
                <xs:sequence><xs:any namespace="##other" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence>
                <xs:attribute name="URI" type="xs:anyURI" use="required"/>
              </xs:complexType>
              <xs:element name="ReferenceList">
                <xs:complexType>
                  <xs:choice maxOccurs="unbounded">
                    <xs:element name="DataReference" type="tns:ReferenceType"/>
                    <xs:element name="KeyReference" type="tns:ReferenceType"/>
                  </xs:choice>
                </xs:complexType>
              </xs:element>
              <xs:complexType name="EncryptedType">
                <xs:sequence>
                  <xs:element name="EncryptionMethod" type="tns:EncryptionMethodType" minOccurs="0"/>
                  <xs:any namespace="##other" minOccurs="0" processContents="lax"/>
                  <xs:element ref="tns:CipherData"/>
                </xs:sequence>
                <xs:attribute name="Id" type="xs:ID"/>
                <xs:attribute name="Type" type="xs:anyURI"/>
                <xs:attribute name="MimeType" type="xs:string"/>
                <xs:attribute name="Encoding" type="xs:anyURI"/>
              </xs:complexType>
              <xs:element name="EncryptedData" type="tns:EncryptedType"/>
              <xs:element name="EncryptedKey">
                <xs:complexType>
                  <xs:complexContent>
                    <xs:extension base="tns:EncryptedType">
                      <xs:sequence>
                        <xs:element ref="tns:ReferenceList" minOccurs="0"/>
                        <xs:element name="CarriedKeyName" type="xs:string" minOccurs="0"/>
                      </xs:sequence>
                      <xs:attribute name="Recipient" type="xs:string"/>
                    </xs:extension>
                  </xs:complexContent>
                </xs:complexType>
              </xs:element>
            </xs:schema>
            """;

        /// <summary>
        /// Declares only KeyDerivationMethod, whose Algorithm attribute is required and whose
        /// children are accepted from any namespace and checked lax.
        /// </summary>
        internal static string xenc11 => Head + """
            targetNamespace="http://www.w3.org/2009/xmlenc11#">
              <xs:element name="KeyDerivationMethod"><xs:complexType><xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence><xs:attribute name="Algorithm" type="xs:anyURI" use="required"/></xs:complexType></xs:element>
            </xs:schema>
            """;

        /// <summary>
        /// Built without Head, so it sets no elementFormDefault; it declares only global
        /// attributes, which are qualified by the implicitly bound xml prefix where they are used.
        /// The space attribute admits only default or preserve.
        /// </summary>
        internal static string xml => """
            <xs:schema xmlns:xs="http://www.w3.org/2001/XMLSchema" targetNamespace="http://www.w3.org/XML/1998/namespace">
              <xs:attribute name="lang" type="xs:language"/>
              <xs:attribute name="space"><xs:simpleType><xs:restriction base="xs:NCName"><xs:enumeration value="default"/><xs:enumeration value="preserve"/></xs:restriction></xs:simpleType></xs:attribute>
              <xs:attribute name="base" type="xs:anyURI"/>
              <xs:attribute name="id" type="xs:ID"/>
            </xs:schema>
            """;

        /// <summary>
        /// InclusiveNamespaces is empty, and its PrefixList, typed xs:NMTOKENS, is a
        /// whitespace-separated list of name tokens.
        /// </summary>
        internal static string xmlc14n => Head + """
            targetNamespace="http://www.w3.org/2001/10/xml-exc-c14n#">
              <xs:element name="InclusiveNamespaces"><xs:complexType><xs:attribute name="PrefixList" type="xs:NMTOKENS"/></xs:complexType></xs:element>
            </xs:schema>
            """;

        /// <summary>
        /// Signature requires SignedInfo and then SignatureValue, with an optional KeyInfo and any
        /// number of Object elements after them. SignedInfo requires CanonicalizationMethod,
        /// SignatureMethod and one or more Reference elements, each giving DigestMethod and a
        /// base64 DigestValue after optional Transforms. AlgorithmType is mixed, with lax children
        /// and a required Algorithm, so parameters such as an InclusiveNamespaces element inside a
        /// Transform are checked against xmlc14n when that schema is loaded alongside. KeyInfo
        /// needs at least one child element, from any namespace.
        /// </summary>
        internal static string xmldsig => Head + """
            xmlns:tns="http://www.w3.org/2000/09/xmldsig#" targetNamespace="http://www.w3.org/2000/09/xmldsig#">
              <xs:complexType name="AlgorithmType" mixed="true">
                <xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence>
                <xs:attribute name="Algorithm" type="xs:anyURI" use="required"/>
              </xs:complexType>
              <xs:element name="Signature">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element ref="tns:SignedInfo"/>
                    <xs:element name="SignatureValue"><xs:complexType><xs:simpleContent><xs:extension base="xs:base64Binary"><xs:attribute name="Id" type="xs:ID"/></xs:extension></xs:simpleContent></xs:complexType></xs:element>
                    <xs:element ref="tns:KeyInfo" minOccurs="0"/>
                    <xs:element name="Object" minOccurs="0" maxOccurs="unbounded"><xs:complexType mixed="true"><xs:sequence><xs:any namespace="##any" minOccurs="0" maxOccurs="unbounded" processContents="lax"/></xs:sequence><xs:anyAttribute namespace="##any" processContents="lax"/></xs:complexType></xs:element>
                  </xs:sequence>
                  <xs:attribute name="Id" type="xs:ID"/>
                </xs:complexType>
              </xs:element>
              <xs:element name="SignedInfo">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name="CanonicalizationMethod" type="tns:AlgorithmType"/>
                    <xs:element name="SignatureMethod" type="tns:AlgorithmType"/>
                    <xs:element name="Reference" maxOccurs="unbounded">
                      <xs:complexType>
                        <xs:sequence>
                          <xs:element name="Transforms" minOccurs="0"><xs:complexType><xs:sequence><xs:element name="Transform" type="tns:AlgorithmType" maxOccurs="unbounded"/></xs:sequence></xs:complexType></xs:element>
                          <xs:element name="DigestMethod" type="tns:AlgorithmType"/>
                          <xs:element name="DigestValue" type="xs:base64Binary"/>
                        </xs:sequence>
                        <xs:attribute name="Id" type="xs:ID"/>
                        <xs:attribute name="URI" type="xs:anyURI"/>
                        <xs:attribute name="Type" type="xs:anyURI"/>
                      </xs:complexType>
                    </xs:element>
                  </xs:sequence>
                  <xs:attribute name="Id" type="xs:ID"/>
                </xs:complexType>
              </xs:element>
              <xs:element name="KeyInfo">
                <xs:complexType mixed="true">
                  <xs:sequence><xs:any namespace="##any" maxOccurs="unbounded" processContents="lax"/></xs:sequence>
                  <xs:attribute name="Id" type="xs:ID"/>
                </xs:complexType>
              </xs:element>
            </xs:schema>
            """;
    }
}
