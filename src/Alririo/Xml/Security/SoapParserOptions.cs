/*
 * Settings for SoapParser.Parse: the certificate used to decrypt, the signature certificates and
 * signature values expected in header order, and whether encryption or signing errors throw. By
 * default nothing is decrypted, no signatures are expected, and both throw flags are true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Alririo.Xml.Security
{
    public class SoapParserOptions
    {
        public SoapParserOptions()
        {
        }

        /// <summary>
        /// Takes the signature values recorded by the builder, so confirmations in a reply can be
        /// matched against them.
        /// </summary>
        public SoapParserOptions(SoapBuilderResult builderResult)
        {
            SignatureValues = builderResult.SignatureValues;
        }

        public SoapParserOptions(IEnumerable<byte[]> signatureValues)
        {
            SignatureValues = signatureValues;
        }

        public IEnumerable<byte[]> SignatureValues { get; } = Enumerable.Empty<byte[]>();

        public IEnumerable<X509Certificate2> SignatureCertificates { get; set; } = Enumerable.Empty<X509Certificate2>();

        public X509Certificate2 DecryptionCertificate { get; set; }

        public bool ThrowIfEncryptionError { get; set; } = true;

        public bool ThrowIfSigningError { get; set; } = true;

        public bool KeepEncryptedDocument { get; set; }

        /// <summary>
        /// A single shared instance that Parse uses whenever it gets null options, so setting
        /// properties on it changes every such call.
        /// </summary>
        public static readonly SoapParserOptions Default = new();
    }
}
