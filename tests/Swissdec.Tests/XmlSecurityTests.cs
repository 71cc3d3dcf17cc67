/*
 * Creates throwaway self-signed RSA certificates and sends a sample request through SignAndEncrypt
 * and DecryptAndUnsign. The first test checks that the body is hidden, that it comes back with the
 * matching pair, and that a wrong decrypting or verifying certificate raises a different exception
 * for each. The second edits the Created timestamp and expects the signature check to refuse the
 * message. The third checks that a fault is parsed only in the SOAP envelope namespace.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Linq;
using Alririo.Security;
using Alririo.Xml.Security;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// The WS-Security rules the KLE transport rests on: what one side signs and encrypts, the
    /// other side decrypts and checks; anything else is refused.
    /// </summary>
    public class XmlSecurityTests
    {
        /// <summary>
        /// Namespace-qualified, so the comparison after decryption covers the namespace as well as
        /// the content.
        /// </summary>
        private static readonly XDocument Request = XDocument.Parse("<DeclareIncident xmlns=\"http://www.swissdec.ch/schema/kle/20180901/IncidentDeclarationServiceTypes\"><Job>a</Job></DeclareIncident>");

        public static X509Certificate2 CreateCertificate(string name)
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest("CN=" + name, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            request.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(request.PublicKey, false));
            // Valid from a day before now to a day after, so it is valid when the test runs.
            using var certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            // Round-tripping through PFX returns a certificate holding its own private key, not
            // one tied to the rsa object disposed on return.
            return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null, X509KeyStorageFlags.Exportable);
        }

        [Fact]
        public void SignedAndEncryptedBodyComesBackOnlyWithTheRightCertificates()
        {
            var client = CreateCertificate("client");
            var insurer = CreateCertificate("insurer");
            var other = CreateCertificate("other");

            // The asserts below show the order: DecryptAndUnsign takes the decrypting certificate
            // first and the verifying one second.
            var soap = Request.SignAndEncrypt(client, insurer, DateTimeOffset.Now);

            // Neither the plain body element nor its content may appear in the message.
            Assert.DoesNotContain("<Job>", soap.Value);
            Assert.Contains("xmlenc#rsa-oaep-mgf1p", soap.Value);
            var body = soap.DecryptAndUnsign(insurer, client);
            Assert.Equal(Request.Root.ToString(), XDocument.Parse(body.OuterXml).Root.ToString());
            // A wrong decrypting certificate fails at decryption, before any signature is checked.
            Assert.Throws<EncryptionException>(() => soap.DecryptAndUnsign(other, client));
            Assert.Throws<SignatureException>(() => soap.DecryptAndUnsign(insurer, other));
        }

        [Fact]
        public void TamperedMessageIsRefused()
        {
            var client = CreateCertificate("client");
            var insurer = CreateCertificate("insurer");
            // Re-parsed as an XDocument so the timestamp element can be changed.
            var soap = XDocument.Parse(Request.SignAndEncrypt(client, insurer, DateTimeOffset.Now).Value);
            var created = soap.Descendants().Single(e => e.Name.LocalName == "Created");
            // One hour ahead, written in the same UTC format.
            created.Value = DateTimeOffset.UtcNow.AddHours(1).ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");

            // Written without formatting, so the timestamp is the only change.
            Assert.Throws<SignatureException>(() => new SoapData(soap.ToString(SaveOptions.DisableFormatting)).DecryptAndUnsign(insurer, client));
        }

        [Fact]
        public void SoapFaultIsRecognisedAndRead()
        {
            var fault = SoapFault.TryParse(
                "<s:Fault xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><faultcode>s:Client</faultcode>" +
                "<faultstring>Request refused</faultstring><detail><Reason>unknown</Reason></detail></s:Fault>");

            Assert.NotNull(fault);
            Assert.Equal("s:Client", fault.FaultCode);
            Assert.Equal("Request refused", fault.FaultString);
            Assert.Equal("Reason", fault.Detail.Single().Name.LocalName);
            // An element outside the SOAP envelope namespace gives null rather than an exception.
            Assert.Null(SoapFault.TryParse("<Fault><faultcode>x</faultcode></Fault>"));
        }
    }
}
