/*
 * Loads a SOAP envelope, validates it against the security schema, and finds the Envelope, Header
 * and Body by local name. It then builds the security headers and body items, which all share this
 * parser. Parse can decrypt first, which changes Document in place, and then checks signatures and
 * signature confirmations. The expected certificates and values are consumed through one
 * enumerator passed across the security headers in document order, so their order in the options
 * must match the order of those headers. The result exposes the Body's first child element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using Alririo.Security;

namespace Alririo.Xml.Security
{
    public class SoapParser
    {
        /// <summary>
        /// Both the XmlDocument and the typed Envelope come from the same SoapData, one via
        /// ToXmlDocument and one by parsing its Value.
        /// </summary>
        public SoapParser(SoapData soapData)
            : this(soapData.ToXmlDocument(), SoapTypeConverter.Instance.Parse<Envelope>(soapData.Value))
        {
        }

        public SoapParser(XmlDocument xmlDocument)
            : this(xmlDocument, SoapTypeConverter.Instance.Deserialize<Envelope>(xmlDocument))
        {
        }

        public SoapParserResult Parse(SoapParserOptions options = null)
        {
            // A null argument falls back to the shared Default instance.
            options ??= SoapParserOptions.Default;

            XmlDocument encryptedDocument = null;

            if (options.DecryptionCertificate is not null)
            {
                // Keep encrypted document if specified.
                if (options.KeepEncryptedDocument)
                {
                    // A copy taken before decryption, which changes Document in place.
                    encryptedDocument = (XmlDocument)Document.Clone();
                }

                // params wraps the single certificate into a one-element array.
                Decrypt(options, options.DecryptionCertificate);
            }

            if (options.ThrowIfSigningError)
            {
                // Signatures are checked before confirmations, and either check throws
                // SignatureException. With ThrowIfSigningError false, neither check runs.
                CheckSignatures(options.SignatureCertificates)
                    .CheckSignatureConfirmations(options.SignatureValues);
            }

            // Use body document first element as debrief message.
            return new SoapParserResult(encryptedDocument, Document, BodyElement?.FirstChild as XmlElement);
        }

        internal XmlDocument Document { get; private set; }

        internal Envelope Envelope { get; }

        internal IEnumerable<SoapBodyItem> BodyItems { get; }

        /// <summary>
        /// Replaced by Decrypt with a materialized array of the decrypted headers.
        /// </summary>
        internal IEnumerable<SecurityHeader> SecurityHeaders { get; private set; }

        internal XmlElement EnvelopeElement { get; }

        internal XmlElement HeaderElement { get; }

        internal XmlElement BodyElement { get; }

        internal SoapParser CheckSignatures(params X509Certificate2[] certificates)
        {
            return CheckSignatures(certificates.AsEnumerable());
        }

        // Note: cannot select element assume namespaces as no default was specified.
        internal IEnumerable<XmlElement> SelectElements(XmlElement parentElement, string xpath)
        {
            return parentElement is not null ? parentElement.SelectNodes(xpath, NamespaceManager).Cast<XmlElement>() : Enumerable.Empty<XmlElement>();
        }

        // Note: cannot select element assume namespaces as no default was specified.
        internal XmlElement SelectSingleElement(XmlElement parentElement, string xpath)
        {
            return (XmlElement)parentElement.SelectSingleNode(xpath, NamespaceManager);
        }

        /// <summary>
        /// Schemas must be assigned before Validate. With a null handler, Validate throws on the
        /// first schema error, so an invalid message never reaches the lookups below.
        /// </summary>
        private SoapParser(XmlDocument xmlDocument, Envelope envelope)
        {
            xmlDocument.Schemas = SecuritySchema.Instance;
            xmlDocument.Validate(null);

            Document = xmlDocument;
            Envelope = envelope;
            NamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
            // Matching by local-name() accepts an Envelope, Header or Body in any namespace,
            // because the namespace manager has no prefixes registered.
            EnvelopeElement = SelectSingleElement(Document.DocumentElement, "/*[local-name()='Envelope']");
            HeaderElement = SelectSingleElement(EnvelopeElement, "./*[local-name()='Header']");
            BodyElement = SelectSingleElement(EnvelopeElement, "./*[local-name()='Body']");
            SecurityHeaders = SecurityHeader.Parse(this, HeaderElement);
            BodyItems = SoapBodyItem.Parse(this, BodyElement);
        }

        private XmlNamespaceManager NamespaceManager { get; }

        private SoapParser CheckSignatures(IEnumerable<X509Certificate2> certificates)
        {
            // There are three outcomes. Certificates without headers fail with "Missing security
            // information", headers without certificates fail with "Missing certificate", and
            // neither passes.
            if (certificates.Any())
            {
                if (!SecurityHeaders.Any())
                {
                    throw new SignatureException(default, "Missing security information");
                }

                // Process signature order information.
                var certificateEnumerator = certificates.AsEnumerable().GetEnumerator();

                // Each header advances the shared enumerator itself. If the headers together take
                // two of three certificates, the third remains and the check below reports
                // "Missing signature".
                SecurityHeaders.ForEach(securityHeader => securityHeader.CheckSignatures(certificateEnumerator));

                // Must not have more signatures according to required order.
                if (certificateEnumerator.MoveNext())
                {
                    throw new SignatureException(default, "Missing signature");
                }
            }
            else if (SecurityHeaders.Any())
            {
                throw new SignatureException(default, "Missing certificate");
            }

            return this;
        }

        private SoapParser CheckSignatureConfirmations(IEnumerable<byte[]> signatureValues)
        {
            if (signatureValues.Any())
            {
                if (!SecurityHeaders.Any())
                {
                    throw new SignatureException(default, "Missing security information");
                }

                // Process signature order information.
                var signatureValueEnumerator = signatureValues.AsEnumerable().GetEnumerator();

                // Confirmations are only checked when values are given. A value left over after all
                // headers was not confirmed.
                SecurityHeaders.ForEach(securityHeader => securityHeader.CheckSignatureConfirmations(signatureValueEnumerator));

                if (signatureValueEnumerator.MoveNext())
                {
                    throw new SignatureException(SignatureException.Reasons.SignatureConfirmationFailure, "Missing signature confirmation");
                }
            }

            return this;
        }

        private SoapParser Decrypt(SoapParserOptions options, params X509Certificate2[] certificates)
        {
            // When called from Parse the array holds exactly one certificate, because Parse passes
            // only a non-null DecryptionCertificate.
            if (certificates.Length != 0)
            {
                if (options.ThrowIfEncryptionError && !SecurityHeaders.Any())
                {
                    throw new EncryptionException("Missing security information");
                }

                // Decrypt other headers assuming they are in the described order.
                var certificateEnumerator = certificates.AsEnumerable().GetEnumerator();
                // ToArray makes each header's Decrypt run now, once and in order. A lazy Select
                // would instead repeat the decryption every time SecurityHeaders is enumerated.
                SecurityHeaders = SecurityHeaders.Select(securityHeader => securityHeader.Decrypt(options, certificateEnumerator)).ToArray();

                // Check for encrypted keys.
                var encryptedKeys = SecurityHeaders.SelectMany(item => item.EncryptedKeys);
                // Encrypted keys still reported by the decrypted headers make parsing fail here,
                // but only when encryption errors are to throw.
                if (options.ThrowIfEncryptionError && encryptedKeys.Any())
                {
                    throw new EncryptionException("Missing certificate");
                }
            }

            return this;
        }
    }
}
