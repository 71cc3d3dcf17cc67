using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Alririo.Linq;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// Represents a builder capable of encrypting SOAP messages to be consumed
    /// by web service type web services.
    /// </summary>
    public class WsseEncryptionBuilder
    {
        /// <summary>
        /// The encryption certificate. The private key will not become known to the
        /// message recipient.
        /// </summary>
        public X509Certificate2 Certificate { get; }

        /// <summary>
        /// The security builder container this builder configures.
        /// </summary>
        internal WsseSecurityBuilder SecurityBuilder { get; }

        /// <summary>
        /// SOAP document updated by the builder pattern methods.
        /// </summary>
        internal SoapBuilder SoapBuilder => this.SecurityBuilder.SoapBuilder;

        /// <summary>
        /// The security element containing actual encryption information with encryption keys.
        /// </summary>
        internal System.Xml.XmlElement? EncryptedKeyElement { get; private set; }

        /// <summary>
        /// The encrypted form of the symmetric key used to encrypt the message's body.
        /// </summary>
        private readonly EncryptedKey encryptedKey;

        /// <summary>
        /// The AES message key, one for every element this builder encrypts, as the one encrypted
        /// key refers to all of them.
        /// </summary>
        private readonly byte[] messageKey = RandomNumberGenerator.GetBytes(32);

        /// <summary>
        /// Initializes an instance of <see cref="WsseEncryptionBuilder"/>.
        /// </summary>
        /// <param name="securityBuilder">The security builder container this builder is to configure.</param>
        /// <param name="certificate">The certificate containing the encryption public key.</param>
        public WsseEncryptionBuilder(WsseSecurityBuilder securityBuilder, X509Certificate2 certificate)
        {
            this.SecurityBuilder = securityBuilder;
            this.Certificate = certificate;
            this.encryptedKey = new EncryptedKey
            {
                Id = SoapBuilder.GenerateId("SK"),
                EncryptionMethod = new EncryptionMethod("http://www.w3.org/2001/04/xmlenc#rsa-oaep-mgf1p")
            };
        }

        /// <summary>
        /// Encrypts the given XML elements.
        /// </summary>
        /// <param name="elementAccessors">XML element accessors for thelements to encrypt.</param>
        public WsseEncryptionBuilder EncryptData(params Alririo.IAccessor<System.Xml.XmlElement>[] elementAccessors)
        {
            return this.EncryptData(elementAccessors.AsEnumerable());
        }

        /// <summary>
        /// Encrypts the given XML elements.
        /// </summary>
        /// <param name="elementAccessors">An enumerable of XML element accessors for a sequence of XML elements to encrypt.</param>
        public WsseEncryptionBuilder EncryptData(IEnumerable<Alririo.IAccessor<System.Xml.XmlElement>> elementAccessors)
        {
            // Hold a reference to the SOAP document in this scope to save object lookups.
            var xmlMessage = this.SoapBuilder.GetDocument();

            // Instantiate the XML encryption object associated with the message.
            var encryptedXml = new EncryptedXml(xmlMessage);

            // The builder's AES message key encrypts the multiple areas.
            using var aesKey = new RijndaelManaged { KeySize = 256, Key = messageKey };

            // Asymmetrically encrypt the AES message encryption key with the encryption certificate's public key.
            this.encryptedKey.CipherData = new CipherData(
                EncryptedXml.EncryptKey(
                    aesKey.Key,
                    Certificate.GetRSAPublicKey(),
                    true));

            // Update the document by encrypting each of the targeted elements.
            elementAccessors.ForEach(element => this.EncryptData(xmlMessage, encryptedXml, aesKey, element));

            // Allow the caller to configure the builder further.
            return this;
        }

        /// <summary>
        /// Attaches the binary security token holding asymmetric encryption key to the SOAP document.
        /// </summary>
        public SoapBuilder EncryptKey()
        {
            // Hold a reference to the SOAP document in this scope to save object lookups.
            var xmlMessage = this.SoapBuilder.GetDocument();

            // Encrypt the key.
            this.EncryptKey(xmlMessage);

            // Set the dirty flag on the SOAP builder.
            this.SetDocumentDirty();

            return this.SoapBuilder;
        }

        /// <summary>
        /// Encrypts the given XML element within the SOAP message and associates it with the encryption key attached to the SOAP header.
        /// </summary>
        /// <param name="xmlMessage">The SOAP document instance.</param>
        /// <param name="encryptedXml">The XML encryption object instance.</param>
        /// <param name="aesKey">The symmetric message encryption key.</param>
        /// <param name="elementAccessor">An accessor of a uniquely identified XML element within the given SOAP document.</param>
        private void EncryptData(XmlDocument xmlMessage, EncryptedXml encryptedXml, SymmetricAlgorithm aesKey, Alririo.IAccessor<System.Xml.XmlElement> elementAccessor)
        {
            // Symmetrically encrypt the given XML element with the generated AES key.
            byte[] encryptedDataBytes = encryptedXml.EncryptData(elementAccessor.Value, aesKey, false);

            // Attach the encryption keys and the encrypted document to the SOAP header and into the SOAP body respectively.
            var encryptedXmlData = new EncryptedData
            {
                Id = SoapBuilder.GenerateId("ED"),
                Type = EncryptedXml.XmlEncElementContentUrl,
                EncryptionMethod = new EncryptionMethod("http://www.w3.org/2001/04/xmlenc#aes256-cbc"),
                CipherData = new CipherData(encryptedDataBytes)
            };

            encryptedXmlData.KeyInfo.AddClause(new KeyInfoNode(CreateSecurityTokenReference(encryptedKey.Id)));

            var dataReference =
                new DataReference
                {
                    Uri = SoapBuilder.GenerateReferenceId(encryptedXmlData.Id)
                };

            this.encryptedKey.ReferenceList.Add(dataReference);

            // Replace the contents of the provided XML element instance with the encrypted version of itself.
            elementAccessor.Value = (XmlElement)xmlMessage.ImportNode(encryptedXmlData.GetXml(), true);
        }

        private void EncryptKey(XmlDocument xmlMessage)
        {
            var keyIdentifier = new KeyIdentifierType
            {
                EncodingType = SoapMessageSecurity.Base64Encoding,
                ValueType = X509TokenProfile.SubjectKey,
                Value = EncodeCertificateSubjectKeyId(Certificate)
            };

            // Create <wsse:KeyIdentifier> element
            var strNode = WsseTypeConverter.Instance.ToXmlElement(keyIdentifier, WsseNamespaces.Reference);

            // Create a KeyInfo element that will contain information about an encryption key.
            var securityTokenReference = new SecurityTokenReferenceType
            {
                Items = new[] { strNode }
            };

            var keyInfoNode = new KeyInfoNode(WsseTypeConverter.Instance.ToXmlElement(securityTokenReference, WsseNamespaces.Reference));

            this.encryptedKey.KeyInfo.AddClause(keyInfoNode);

            // Finally, replace the current EncryptionKey element with the populated one.
            this.EncryptedKeyElement = (XmlElement)xmlMessage.ImportNode(this.encryptedKey.GetXml(), true);
        }

        /// <summary>
        /// Notifies the security builder that the SOAP document requires rebuilding.
        /// </summary>
        private void SetDocumentDirty()
        {
            this.SoapBuilder.SetDocumentDirty();
        }

        /// <summary>
        /// Encodes the <c>SubjectKeyIdentifier</c> extension of the provided certificate as a Base64 string.
        /// </summary>
        /// <param name="certificate">The certificate containing the <c>subjectKeyIdentifier</c> extension to encode.</param>
        /// <param name="offset">The SubjectKeyIdentifier offset.</param>
        private static string EncodeCertificateSubjectKeyId(X509Certificate2 certificate, int offset = 2)
        {
            var subjectKeyIdentifier = certificate.Extensions.OfType<X509SubjectKeyIdentifierExtension>().SingleOrDefault();

            if (subjectKeyIdentifier == null)
            {
                subjectKeyIdentifier = new X509SubjectKeyIdentifierExtension(certificate.PublicKey, false);
            }

            return Convert.ToBase64String(subjectKeyIdentifier.RawData, offset, subjectKeyIdentifier.RawData.Length - offset);
        }

        /// <summary>
        /// Creates the security token reference element.
        /// </summary>
        /// <param name="encryptedKeyId">The identifier of the encrypted element to reference.</param>
        private static System.Xml.XmlElement CreateSecurityTokenReference(string encryptedKeyId)
        {
            // Create <wsse:Reference> element
            var refType2 = new ReferenceType2
            {
                URI = SoapBuilder.GenerateReferenceId(encryptedKeyId)
            };

            // Create <wsse:SecurityTokenReference> element
            var strNode = WsseTypeConverter.Instance.ToXmlElement(refType2, WsseNamespaces.Reference);

            var str = new SecurityTokenReferenceType
            {
                Items = new[]
                {
                    strNode
                }
            }; // wsse:SecurityTokenReferenceType

            // Return <wsse:SecurityTokenReference> element
            return WsseTypeConverter.Instance.ToXmlElement(str, WsseNamespaces.Reference);
        }
    }
}
