/*
 * Offers one-call helpers that pair SoapBuilder and SoapParser for an exchange between a client
 * and a server certificate. SignAndEncrypt signs with the client certificate, stamps the given
 * time and encrypts for the server certificate. DecryptAndUnsign runs the reverse steps: it
 * decrypts with the client certificate and checks signatures against the server certificate. It
 * returns the plain body document.
 */
using System;
using System.Xml;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Alririo.Security;
using JetBrains.Annotations;


namespace Alririo.Xml.Security
{
    public static class SoapExtensions
    {
        /// <summary>
        /// removeFormatting defaults to true here, while the SoapData constructors default to
        /// false.
        /// </summary>
        public static SoapData ToSoapData(this XDocument document, Boolean removeFormatting = true)
        => SoapBuilder.ToSoapData(new XmlData(document, removeFormatting));

        public static SoapData SignAndEncrypt(this XDocument document, X509Certificate2 clientCertificate, X509Certificate2 serverCertificate, DateTimeOffset timestamp)
        {
            var soapBuilderOptions = new SoapBuilderOptions
                                     {
                                         SignatureCertificates = new[] { clientCertificate },
                                         EncryptionCertificate = serverCertificate,
                                         Timestamp             = timestamp
                                     };

            return new SoapData(new SoapBuilder(document).Build(soapBuilderOptions).EncryptedDocument);
        }

        public static XmlDocument DecryptAndUnsign(this SoapData soapData, X509Certificate2 clientCertificate, X509Certificate2 serverCertificate, Boolean removeWhiteSpace = false)
        {
            var soapParserOptions = new SoapParserOptions
                                    {
                                        DecryptionCertificate = clientCertificate,
                                        SignatureCertificates = new[] { serverCertificate }
                                    };

            // Rebuilding SoapData from its string form applies removeWhiteSpace to the incoming
            // text before it is parsed.
            return new SoapParser(new SoapData((String) soapData, removeWhiteSpace)).Parse(soapParserOptions).BodyDocument;
        }
    }
}
