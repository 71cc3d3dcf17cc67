/*
 * Collects the security header elements for one signing certificate: a timestamp, a binary
 * security token holding the certificate, and an XML signature. Each Append call adds its element
 * to signatureElements and marks the SoapBuilder document dirty. AppendSignature signs the
 * document supplied by SoapBuilder and returns SoapBuilder to close the fluent chain. The
 * signature's KeyInfo points at the token by its Id, so AppendBinarySecurityToken must run first
 * or that reference has no target Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;


namespace Alririo.Xml.Security
{
    public class WsseSignatureBuilder
    {
        private readonly BinarySecurityTokenType     binarySecurityToken = new BinarySecurityTokenType();
        private readonly List<XmlElement>            signatureElements   = new List<XmlElement>();
        private readonly List<Reference>             references          = new List<Reference>();

        public WsseSignatureBuilder(WsseSecurityBuilder securityBuilder, X509Certificate2 certificate)
        {
            SecurityBuilder = securityBuilder;
            Certificate     = certificate;
            // Stays an empty array until AppendSignature stores the computed value.
            SignatureValue  = new byte[0];
        }

        public X509Certificate2 Certificate { get; }

        public byte[] SignatureValue
        {
            get;
            private set;
        }

        public IEnumerable<Reference> References => references.AsEnumerable();

        public WsseSignatureBuilder AppendTimeStamp(DateTimeOffset? currentTime = null, TimeSpan? expirationDelay = null)
        {
            var wsseTimestamp = new WsseTimestamp(currentTime, expirationDelay);

            signatureElements.Add(wsseTimestamp.Element);
            // The timestamp's reference is kept in References so a caller can pass it on to
            // AppendSignature.
            references.Add(wsseTimestamp.Reference);
            SetDocumentDirty();

            return this;
        }

        public WsseSignatureBuilder AppendBinarySecurityToken()
        {
            binarySecurityToken.Id         = SoapBuilder.GenerateId("X509");
            binarySecurityToken.ValueType  = X509TokenProfile.X509v3;
            binarySecurityToken.EncodingType = SoapMessageSecurity.Base64Encoding;
            // Exporting as Cert yields the DER encoding of the public certificate, with no private
            // key, which is then base64 encoded.
            binarySecurityToken.Value      = Convert.ToBase64String(Certificate.Export(X509ContentType.Cert));

            var signatureElement = WsseTypeConverter.Instance.ToXmlElement(binarySecurityToken, WsseNamespaces.Security);

            signatureElements.Add(signatureElement);
            SetDocumentDirty();

            return this;
        }

        public SoapBuilder AppendSignature(params Reference[] references) => AppendSignature((IEnumerable<Reference>) references);

        /// <summary>
        /// The parameter hides the references field, so only the references passed in are signed.
        /// </summary>
        public SoapBuilder AppendSignature(IEnumerable<Reference> references)
        {
            var signatureElement = CreateSignatureElement(references);
            var signature        = WsseTypeConverter.Instance.Deserialize<SignatureType>(signatureElement);

            // The value is read back from the deserialized signature element rather than taken
            // from the signer object.
            SignatureValue = signature.SignatureValue.Value;

            signatureElements.Add(signatureElement);
            SetDocumentDirty();

            return SoapBuilder;
        }

        internal WsseSecurityBuilder              SecurityBuilder { get; }
        internal SoapBuilder                      SoapBuilder          => SecurityBuilder.SoapBuilder;
        internal IEnumerable<XmlElement>          SignatureElements    => signatureElements;

        private void SetDocumentDirty() => SoapBuilder.SetDocumentDirty(true);

        private XmlElement CreateSignatureElement(IEnumerable<Reference> references)
        {
            var document  = SoapBuilder.GetDocument();
            var signedXml = CreateSignedXml(document, Certificate);
            var reference = CreateSecurityTokenReference(binarySecurityToken);

            // KeyInfo carries a SecurityTokenReference to the token instead of embedding
            // certificate data.
            signedXml.KeyInfo.AddClause(new KeyInfoNode(reference));
            references.ForEach(signedXml.AddReference);
            // SignedXml resolves each reference URI in the document from GetDocument, so every
            // referenced element, such as the timestamp, must already be present there.
            signedXml.ComputeSignature();

            // GetXml returns an element owned by another document; ImportNode makes a deep copy
            // owned by the message document.
            return (XmlElement) document.ImportNode(signedXml.GetXml(), true);
        }

        private static SignedXml CreateSignedXml(XmlDocument document, X509Certificate2 cert)
        {
            // Signing uses the certificate's private key, RSA-SHA1 and exclusive canonicalization,
            // with a generated SIG Id on the signature.
            var signedXml = new CustomIdSignedXml(document)
                            {
                                SigningKey = cert.PrivateKey,
                                Signature =
                                {
                                    Id = SoapBuilder.GenerateId("SIG")
                                },
                                SignedInfo =
                                {
                                    SignatureMethod       = "http://www.w3.org/2000/09/xmldsig#rsa-sha1",
                                    CanonicalizationMethod = "http://www.w3.org/2001/10/xml-exc-c14n#"
                                }
                            };

            ((XmlDsigExcC14NTransform)signedXml.SignedInfo.CanonicalizationMethodObject).InclusiveNamespacesPrefixList = SoapNamespaces.S11.Name;

            return signedXml;
        }

        private static XmlElement CreateSecurityTokenReference(BinarySecurityTokenType binarySecurityToken)
        {
            // The URI is formed from the token's Id, and the token's ValueType is copied so the
            // reference declares the X509v3 type.
            var reference = new ReferenceType2
                            {
                                URI       = SoapBuilder.GenerateReferenceId(binarySecurityToken.Id),
                                ValueType = binarySecurityToken.ValueType
                            };

            var referenceElement = WsseTypeConverter.Instance.ToXmlElement(reference, WsseNamespaces.Reference);
            var securityTokenReference = new SecurityTokenReferenceType
                                         {
                                             Items = new[] { referenceElement }
                                         };

            // The Reference element is wrapped as the only item of a SecurityTokenReference.
            return WsseTypeConverter.Instance.ToXmlElement(securityTokenReference, WsseNamespaces.Reference);
        }
    }
}
