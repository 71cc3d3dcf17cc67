using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;
using Alririo.Collections;
using Alririo.Linq;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// Represents an object graph to be serialized into SOAP messages.
    /// Internally, the XML object graph is first represented as an <see cref="XmlDocument"/>.
    /// Subsequently, XML element instances become the candidates for further processing,
    /// e.g. digital signing or encryption.
    /// </summary>
    public class SoapBuilder
    {
        private long documentDirtyCount;

        /// <summary>
        /// Creates a new <see cref="SoapData"/> instance from the given <see cref="XmlData"/>.
        /// </summary>
        public static SoapData ToSoapData(XmlData xmlData)
        {
            var soapBuilder = new SoapBuilder(xmlData);
            var buildResult = soapBuilder.Build();
            var soapXml = buildResult.SoapDocument.AsText();
            return new SoapData(soapXml);
        }

        /// <summary>
        /// Represents the exhaustive collection of XML elements that constitute the SOAP message payload.
        /// </summary>
        private ListIndexer<XmlElement> BodyElements { get; }
            = new ListIndexer<XmlElement>();

        /// <summary>
        /// The SOAP envelope populated by this builder.
        /// </summary>
        private readonly Envelope envelope = new Envelope { Body = new Body() };

        /// <summary>
        /// A collection of security builders that have been appended to this SOAP builder.
        /// Security builders are implemented using the builder pattern and are used to configure
        /// and perform element-wise operations on SOAP message elements.
        /// </summary>
        private readonly List<WsseSecurityBuilder> securityBuilders = new List<WsseSecurityBuilder>();

        private XmlDocument document = new XmlDocument();

        /// <summary>
        /// Initializes an instance of <see cref="SoapBuilder"/> for the given XML body value.
        /// </summary>
        /// <param name="body">The XML object graph that acts as a payload of the SOAP message.</param>
        public SoapBuilder(XmlData body)
        {
            this.AppendBodyElement(body);
        }

        /// <summary>
        /// Initializes an instance of <see cref="SoapBuilder"/> for the given <see cref="XmlDocument"/> instance.
        /// </summary>
        /// <param name="body">The XML object graph that acts as a payload of the SOAP message.</param>
        public SoapBuilder(XmlDocument body)
        {
            this.AppendBodyElement(body);
        }

        /// <summary>
        /// Initializes an instance of <see cref="SoapBuilder"/> for the given <see cref="XmlElement"/> instance.
        /// </summary>
        /// <param name="body">The XML object graph that acts as a payload of the SOAP message.</param>
        public SoapBuilder(XmlElement body)
        {
            this.AppendBodyElement(body);
        }

        /// <summary>
        /// Initializes an instance of <see cref="SoapBuilder"/> for the given <see cref="XDocument"/> instance.
        /// </summary>
        /// <param name="body">The XML object graph that acts as a payload of the SOAP message.</param>
        public SoapBuilder(XDocument body)
        {
            this.AppendBodyElement(body);
        }

        /// <summary>
        /// Initializes an instance of <see cref="SoapBuilder"/> for the given <see cref="XElement"/> instance.
        /// </summary>
        /// <param name="body">The XML object graph that acts as a payload of the SOAP message.</param>
        public SoapBuilder(XElement body)
        {
            this.AppendBodyElement(body);
        }

        /// <summary>
        /// Gets the sequence of all <see cref="Reference"/> instances.
        /// </summary>
        public IEnumerable<Reference> References
        {
            get
            {
                var references = this.SecurityBuilders
                    .SelectMany(b => b.References);
#pragma warning disable CA1062 // Validate arguments of public methods
                return this.BodyReference != null
                    ? references.Prepend(this.BodyReference)
                    : references;
#pragma warning restore CA1062 // Validate arguments of public methods
            }
        }

        /// <summary>
        /// Gets a collection of internal <see cref="SecurityBuilders"/> instances.
        /// </summary>
        public IEnumerable<WsseSecurityBuilder> SecurityBuilders => this.securityBuilders.AsEnumerable();

        /// <summary>
        /// Gets the collection of signature values for all the registered <see cref="WsseSignatureBuilder"/> instances.
        /// </summary>
        public IEnumerable<byte[]> SignatureValues
            => this.securityBuilders.SelectMany(b => b.SignatureValues);

        /// <summary>
        /// Appends an XML object graph to the SOAP body element.
        /// </summary>
        /// <param name="body">The XML object graph to append to the SOAP message body in the form of <see cref="XmlData"/>.</param>
        public SoapBuilder AppendBodyElement(XmlData body)
        {
            return this.AppendBodyElement(body.ToXmlDocument().DocumentElement);
        }

        /// <summary>
        /// Appends an XML object graph to the SOAP body element.
        /// </summary>
        /// <param name="body">The XML object graph to append to the SOAP message body in the form of <see cref="XmlDocument"/>.</param>
        public SoapBuilder AppendBodyElement(XmlDocument body)
        {
            return this.AppendBodyElement(body.DocumentElement);
        }

        /// <summary>
        /// Appends an XML object graph to the SOAP body element.
        /// </summary>
        /// <param name="body">The XML object graph to append to the SOAP message body in the form of <see cref="XDocument"/>.</param>
        public SoapBuilder AppendBodyElement(XDocument body)
        {
            return this.AppendBodyElement(body.Root);
        }

        /// <summary>
        /// Appends an XML object graph to the SOAP body element.
        /// </summary>
        /// <param name="body">The XML object graph to append to the SOAP message body in the form of <see cref="XElement"/>.</param>
        public SoapBuilder AppendBodyElement(XElement body)
        {
            return this.AppendBodyElement(body.ToXmlElement());
        }

        /// <summary>
        /// Appends an XML object graph to the SOAP body element.
        /// </summary>
        /// <param name="element">The XML object graph to append to the SOAP message body in the form of <see cref="XmlElement"/>.</param>
        public SoapBuilder AppendBodyElement(XmlElement element)
        {
            this.BodyElements.List.Add(element);
            this.SetDocumentDirty();
            return this;
        }

        /// <summary>
        /// Appends a <see cref="WsseSecurityBuilder"/> instance containing all the header building blocks.
        /// </summary>
        public WsseSecurityBuilder AppendSecurityBuilder(Func<SoapBuilder, WsseSecurityBuilder>? builderFactory = default)
        {
            this.EnsureHeader();

            this.CreateBodyReference();

            if (builderFactory == null)
            {
                builderFactory = b => new WsseSecurityBuilder(b);
            }

            var securityBuilder = builderFactory(this);
            this.securityBuilders.Add(securityBuilder);
            this.SetDocumentDirty();
            return securityBuilder;
        }

        /// <summary>
        /// Retrieves the underlying <see cref="XmlDocument"/> containing the current state of the SOAP message.
        /// </summary>
        public XmlDocument GetDocument()
        {
            // If this object wasn't marked as dirty since last update, return the current document.
            if (Interlocked.CompareExchange(ref this.documentDirtyCount, 0, 1) == 0)
            {
                return this.document;
            }

            // Synchronize element changes to the envelope.
            this.CommitElements();

            // Create a document from the envelope.
            var document = SoapTypeConverter.Instance.ToXmlDocument(
                this.envelope, true, SoapNamespaces.Envelope);

            // Validate the document.
            document.Schemas = SecuritySchema.Instance;
            document.Validate(null);

            // Cache the validated value for future use.
            Interlocked.Exchange(ref this.document, document);

            return document;
        }

        /// <summary>
        /// Constructs a new instance of <see cref="SoapBuilderResult"/> with the current state of
        /// the SOAP message as well as other ancillary output.
        /// </summary>
        /// <param name="options">A collection of settings that maintain the current state of the build process.</param>
        public SoapBuilderResult Build(SoapBuilderOptions? options = default)
        {
            options ??= SoapBuilderOptions.Default;

            // Create an empty result object.
            var result = new SoapBuilderResult();

            // Provide a document from the current state of the document in case the options don't specify
            // any specific security build operation to retrieve the SOAP envelope in the output of this method.
            if (options.HasSecurity)
            {
                // If requested to keep the soap envelope, generate the SoapDocument property in the output.
                if (options.KeepSoapDocument)
                {
                    result.SoapDocument = this.GetDocument();
                }

                // Always append a timestamp with the default duration before the message body can be signed.
                var securityBuilder = this.AppendSecurityBuilder()
                    .AppendTimeStamp(options.Timestamp, options.ExpirationDelay);

                // If signature certificates are given in the options, sign the soap document
                // and generate the *SignedDocument* property in the output.
                if (options.SignatureCertificates.Any())
                {
                    options.SignatureCertificates.ForEach(certificate =>
                    {
                        securityBuilder.PrependSignatureBuilder(certificate)
                            .AppendBinarySecurityToken()
                            .AppendSignature(this.References);
                    });

                    // This is used for response matching.
                    result.SignatureValues = this.SignatureValues;

                    if (options.KeepSignedDocument || options.EncryptionCertificate == null)
                    {
                        result.SignedDocument = this.GetDocument();
                    }
                }

                // If an encryption certificate is given in the options, encrypt the body elements
                // of the soap document and generate the *EncryptedDocument* property in the output.
                if (options.EncryptionCertificate != null)
                {
                    securityBuilder.PrependEncryptionBuilder(options.EncryptionCertificate)
                        .EncryptData(this.BodyElements)
                        .EncryptKey();

                    result.EncryptedDocument = this.GetDocument();
                }
            }
            else
            {
                result.SoapDocument = this.GetDocument();
            }

            return result;
        }

        internal void SetDocumentDirty(bool value = true)
        {
            Interlocked.Exchange(ref this.documentDirtyCount, value ? 1 : 0);
        }

        private string? BodyId { get; set; }
        private Reference? BodyReference { get; set; }

        private void EnsureHeader()
        {
            if (this.envelope.Header == null)
            {
                this.envelope.Header = new Header();
            }
        }

        /// <summary>
        /// Creates a body reference object if one does not exist and updates the <see cref="BodyId"/>
        /// and <see cref="BodyReference"/> properties to reflect the change.
        /// </summary>
        private void CreateBodyReference()
        {
            if (this.BodyId == null)
            {
                this.BodyId = GenerateId("BODY");
                this.BodyReference = CreateBodyReference(this.BodyId);
                this.envelope.Body.AnyAttr = new[] { WsseAttributes.WsuId(this.BodyId) };
            }
        }

        /// <summary>
        /// Synchronizes the state of the SOAP header and body elements
        /// with the state of the SOAP builder.
        /// </summary>
        private void CommitElements()
        {
            // Move all security header nodes if any into the captured header node.
            if (this.envelope.Header != null)
            {
                this.envelope.Header.Any = this.securityBuilders
                    .Select(builder => builder.GetSecurityElement())
                    .ToArray();
            }

            // Move body nodes as is.
            this.envelope.Body.Any = this.BodyElements.List.ToArray();
        }

        /// <summary>
        /// Generates ID for security elements
        /// </summary>
        /// <param name="prefix">Prefix of Id.</param>
        /// <returns>New Id.</returns>
        internal static string GenerateId(string prefix)
        {
            return $"{prefix}-{Guid.NewGuid()}";
        }

        internal static string GenerateReferenceId(string id)
        {
            return "#" + id;
        }

        private static Reference CreateBodyReference(string id)
        {
            var reference = new Reference { Uri = GenerateReferenceId(id) };
            reference.AddTransform(new XmlDsigExcC14NTransform());
            return reference;
        }
    }
}
