using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using Alririo.Linq;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// Represents a builder capable of appending transformations to SOAP messages.
    /// </summary>
    public class WsseSecurityBuilder
    {
        /// <summary>
        /// The security header element backing this builder.
        /// </summary>
        private readonly SecurityHeaderType security;

        /// <summary>
        /// A collection of <see cref="WsseSignatureBuilder"/>
        /// instances used to compute element hash values.
        /// </summary>
        private readonly List<WsseSignatureBuilder> signatureBuilders = new List<WsseSignatureBuilder>();

        /// <summary>
        /// A collection of <see cref="WsseEncryptionBuilder"/> instances
        /// used to encrypt elements.
        /// </summary>
        private readonly List<WsseEncryptionBuilder> encryptionBuilders = new List<WsseEncryptionBuilder>();

        /// <summary>
        /// An extensible collection of security elements appended to the head of the security header.
        /// </summary>
        private readonly List<System.Xml.XmlElement> headElements = new List<System.Xml.XmlElement>();

        /// <summary>
        /// An extensible collection of security elements appended to the tail of the security element.
        /// </summary>
        private readonly List<System.Xml.XmlElement> tailElements = new List<System.Xml.XmlElement>();

        /// <summary>
        /// A collection of references to the given XML elements used for computing hash values.
        /// </summary>
        private readonly List<Reference> references = new List<Reference>();

        /// <summary>
        /// Initializes an instance of <see cref="WsseSecurityBuilder"/>.
        /// </summary>
        /// <param name="soapBuilder">The SOAP message container this builder is to append security header elements to.</param>
        public WsseSecurityBuilder(SoapBuilder soapBuilder)
        {
            this.SoapBuilder = soapBuilder;
            // mustUnderstand="1" requires the recipient to process the security header or fault,
            // per SOAP.
            this.security = new SecurityHeaderType
            {
                AnyAttr = new[]
                {
                    SoapAttributes.MustUnderstand("1")
                }
            };
        }

        /// <summary>
        /// Gets the collection of <see cref="Reference"/>
        /// instances associated with this builder.
        /// </summary>
        public IEnumerable<Reference> References
        {
            get
            {
                // Own references (such as timestamps) come first, followed by those of each
                // signature builder in list order, which is newest-prepended first.
                return this.references.Concat(
                    this.signatureBuilders.SelectMany(b => b.References));
            }
        }

        /// <summary>
        /// Gets the collection of signature values for all the registered <see cref="WsseSignatureBuilder"/> instances.
        /// </summary>
        public IEnumerable<byte[]> SignatureValues
            => this.signatureBuilders.Select(b => b.SignatureValue);

        /// <summary>
        /// Appends time stamp header to the security element.
        /// </summary>
        /// <param name="currentTime">The current time of the time stamp. If null, assume <see cref="System.DateTimeOffset.Now"/>.</param>
        /// <param name="expirationDelay">A duration after which the message would be considered outdated at the recipent end.</param>
        public WsseSecurityBuilder AppendTimeStamp(DateTimeOffset? currentTime = default, TimeSpan? expirationDelay = default)
        {
            // Each call adds another timestamp; its reference is recorded so that signatures can
            // cover it.
            var timestamp = new WsseTimestamp(currentTime, expirationDelay);
            this.tailElements.Add(timestamp.Element);
            this.references.Add(timestamp.Reference);
            // The security header changed, so the SoapBuilder is notified that its document is
            // stale.
            this.SetDocumentDirty();
            return this;
        }

        /// <summary>
        /// Adds signature confirmation which is mandatory
        /// in case he doesn't respond to a SignRequest.
        /// </summary>
        /// <param name="signatureValue">Signature value of the original signature request.</param>
        public WsseSecurityBuilder AppendSignatureConfirmation(byte[] signatureValue)
        {
            // The Id lets the confirmation element be referenced by a signature.
            var data = new SignatureConfirmationType
            {
                Id = SoapBuilder.GenerateId("SC"),
                Value = signatureValue
            };

            var element = WsseTypeConverter.Instance.ToXmlElement(data, WsseNamespaces.SignatureConfirmation);
            this.tailElements.Add(element);
            this.SetDocumentDirty();
            return this;
        }

        /// <summary>
        /// Prepends a signature builder object intended to perform signature operation on the message
        /// by proven of the given certificate into this security builder instance.
        /// </summary>
        /// <param name="certificate">The certificate acting as a proof of the signing authority.</param>
        /// <param name="builderFactory">An optional function to create a custom instance of <see cref="WsseSignatureBuilder"/>.</param>
        public WsseSignatureBuilder PrependSignatureBuilder(
            X509Certificate2 certificate, Func<WsseSecurityBuilder, X509Certificate2, WsseSignatureBuilder>? builderFactory = default)
        {
            // Without a factory, a plain WsseSignatureBuilder bound to this builder is created.
            if (builderFactory == null)
            {
                builderFactory = (b, c) => new WsseSignatureBuilder(b, c);
            }

            var signatureBuilder = builderFactory(this, certificate);
            // Inserting at index 0 reverses registration order: prepending A then B gives [B, A],
            // so B's signature elements and signature value come first.
            this.signatureBuilders.Insert(0, signatureBuilder);
            return signatureBuilder;
        }

        /// <summary>
        /// Prepends an encryption builder object intended to encrypt parts of the message into a security builder
        /// instance by proven of the given certificate containing the encryption key into this security builder instance.
        /// </summary>
        /// <param name="certificate">The certificate containing the asymmetric encryption key.</param>
        /// <param name="builderFactory">An optional function to create a custom instance of <see cref="WsseEncryptionBuilder"/>.</param>
        public WsseEncryptionBuilder PrependEncryptionBuilder(
            X509Certificate2 certificate, Func<WsseSecurityBuilder, X509Certificate2, WsseEncryptionBuilder>? builderFactory = default)
        {
            if (builderFactory == null)
            {
                builderFactory = (b, c) => new WsseEncryptionBuilder(b, c);
            }

            var encryptionBuilder = builderFactory(this, certificate);
            // Same reversal as for signatures: the last-prepended encryption builder's key element
            // is emitted first.
            this.encryptionBuilders.Insert(0, encryptionBuilder);
            return encryptionBuilder;
        }

        /// <summary>
        /// Represents the SOAP builder to which this builder is append.
        /// </summary>
        internal SoapBuilder SoapBuilder { get; }

        /// <summary>
        /// Computes an instance of <see cref="System.Xml.XmlElement"/> representing the security header
        /// element with all the embedded keys and signatures.
        /// </summary>
        internal System.Xml.XmlElement GetSecurityElement()
        {
            // Header order is head elements, encrypted keys, signatures, then tail elements
            // (timestamps, confirmations). Both queries are deferred and are read only by the
            // ToArray below. security.Any is replaced rather than appended to, so repeated calls
            // do not accumulate duplicates.
            var signatureHeaders = this.signatureBuilders.SelectMany(builder => builder.SignatureElements);
            var encryptionHeaders = this.encryptionBuilders.Select(builder => builder.EncryptedKeyElement).NonNull();

            // Flush all the values into the security header object.
            this.security.Any = this.headElements
                .Concat(encryptionHeaders)
                .Concat(signatureHeaders)
                .Concat(this.tailElements)
                .ToArray();

            // Convert the security header into its XML representation.
            return WsseTypeConverter.Instance.ToXmlElement(this.security, WsseNamespaces.Security);
        }

        /// <summary>
        /// Notifies the SOAP message builder the underlying document is dirty.
        /// </summary>
        private void SetDocumentDirty()
        {
            // All content changes go through the owning SoapBuilder, which tracks whether the
            // document must be regenerated.
            this.SoapBuilder.SetDocumentDirty();
        }
    }
}
