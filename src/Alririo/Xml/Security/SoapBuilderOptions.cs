using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// A collection of options controlling the behavior of <see cref="SoapBuilder"/> instances
    /// when items are added to the given <see cref="SoapBuilder"/> via
    /// <see cref="SoapBuilder.Build(SoapBuilderOptions?)"/>.
    /// </summary>
    public class SoapBuilderOptions
    {
        /// <summary>
        /// Gets the a collection of certificates to be used to sign the body of the message.
        /// </summary>
        public IEnumerable<X509Certificate2> SignatureCertificates { get; set; }
            = Enumerable.Empty<X509Certificate2>();

        /// <summary>
        /// Gets the duration of verification of the signed message.
        /// </summary>
        public TimeSpan ExpirationDelay { get; set; } = WsseTimestamp.DefaultExpirationDelay;

        /// <summary>
        /// Gets the certificate to be used to encrypt the message body.
        /// </summary>
        public X509Certificate2? EncryptionCertificate { get; set; }

        /// <summary>
        /// Gets the time stamp to sign the message with. If none is given,
        /// the signature attempt will assume <see cref="System.DateTimeOffset.Now"/>.
        /// </summary>
        public DateTimeOffset? Timestamp { get; set; }

        /// <summary>
        /// Gets a value indicating whether the builder should keep a reference to the original
        /// XML envelope without security features. Defaults to <c>false</c>.
        /// </summary>
        public bool KeepSoapDocument { get; set; }

        /// <summary>
        /// Gets a value indicating whether the builder should keep a reference to the signed
        /// version of the XML envelope without encryption features. Defaults to <c>false</c>.
        /// </summary>
        public bool KeepSignedDocument { get; set; }

        /// <summary>
        /// Gets a value indicating whether the object under construction has security elements.
        /// </summary>
        public bool HasSecurity => this.EncryptionCertificate != null
            || this.SignatureCertificates.Any();

        /// <summary>
        /// The default instance of <see cref="SoapBuilderOptions"/>.
        /// </summary>
        public static readonly SoapBuilderOptions Default = new SoapBuilderOptions();
    }
}
