/*
 * Models one child element of a security header, deserialized to an object whose runtime type
 * decides what each operation does. Decrypt acts only on EncryptedKeyType, CheckSignature only on
 * SignatureType, and CheckSignatureConfirmations only on SignatureConfirmationType. Each returns
 * true for its own type and false for anything else, and advances its enumerator only in the
 * matching case. For an encrypted key, the certificate's subject key identifier must match the
 * key's reference. The key is then unwrapped with the certificate's RSA private key and handed to
 * every body item, and the key element is detached from the document.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using Alririo.Security;
using JetBrains.Annotations;
using Exception = System.Exception;


namespace Alririo.Xml.Security
{
    public class SecurityItem
    {
        [PublicAPI]
        public static IEnumerable<SecurityItem> Parse(SecurityHeader securityHeader, XmlElement parentElement)
        => securityHeader.SoapParser
           .SelectElements(parentElement, "./*")
           .Select(securityItemElement => new SecurityItem(securityHeader, securityItemElement))
           .Memoize();

        private SecurityItem(SecurityHeader parent, XmlElement xmlElement)
        {
            SecurityHeader  = parent;
            XmlElement      = xmlElement;
            Item            = WsseTypeConverter.Instance.Deserialize(xmlElement);
        }

        [PublicAPI]
        public SoapParser SoapParser => SecurityHeader.SoapParser;

        [PublicAPI]
        public SecurityHeader SecurityHeader { get; }

        [PublicAPI]
        public Object Item { get; }

        [PublicAPI]
        public XmlElement XmlElement { get; private set; }

        // If returned true, certificateEnumerator provides the next certificate

        internal Boolean Decrypt(SoapParserOptions options, IEnumerator<X509Certificate2> certificateEnumerator)
        {
            switch (Item)
            {
                case EncryptedKeyType encryptedKey:
                {
                    // With no certificate left, the key is still reported as handled, so the
                    // header drops it from Items. An exception is raised only when
                    // options.ThrowIfEncryptionError is set.
                    if (certificateEnumerator.MoveNext())
                    {
                        var certificate  = certificateEnumerator.Current;

                        CheckEncryptedKeyCertificate(encryptedKey, certificate);

                        var decryptedKey = DecryptKey(encryptedKey, certificate);

                        // Each body item receives both the EncryptedKey description and the
                        // unwrapped key bytes.
                        SoapParser.BodyItems.ForEach(item => item.Decrypt(encryptedKey, decryptedKey));

                        // Detaches this key element from its parent in the live document once the
                        // body has been processed.
                        XmlElement.ParentNode.RemoveChild(XmlElement);
                    }
                    else if (options.ThrowIfEncryptionError)
                    {
                        throw new EncryptionException("Missing certificate");
                    }
                    return true;
                }

                default:
                    return false;
            }
        }

        internal Boolean CheckSignature(IEnumerator<X509Certificate2> certificateEnumerator)
        {
            switch (Item)
            {
                case SignatureType signature:
                { 
                    // Unlike Decrypt, a missing certificate always throws here, with no option to
                    // continue.
                    if (certificateEnumerator.MoveNext())
                    {
                        var signedXml = new CustomIdSignedXml(SecurityHeader.Document);

                        // The Signature element is loaded on its own, but the signer was built on
                        // the whole document, so references by Id are looked up in the whole
                        // message.
                        signedXml.LoadXml(XmlElement);

                        // The overload that takes a key verifies with the supplied public key only
                        // and ignores any key data inside the signature's KeyInfo.
                        if (!signedXml.CheckSignature(certificateEnumerator.Current.PublicKey.Key))
                        {
                            throw new SignatureException(SignatureException.Reasons.SignatureConfirmationFailure, "Invalid signature");
                        }
                    }
                    else
                    {
                        throw new SignatureException(SignatureException.Reasons.SignatureCertificateMissing, "Missing certificate");
                    }
                    return true;
                }

                default:
                    return false;
            }
        }

        internal Boolean CheckSignatureConfirmations(IEnumerator<Byte[]> signatureValueEnumerator)
        {
            switch (Item)
            {
                case SignatureConfirmationType signatureConfirmation:
                { 
                    // When the enumerator has no value left, the confirmation passes without
                    // comparison. When a value exists, it must equal the confirmation byte for
                    // byte.
                    if (signatureValueEnumerator.MoveNext() && !signatureValueEnumerator.Current.SequenceEqual(signatureConfirmation.Value))
                    {
                        throw new SignatureException(SignatureException.Reasons.SignatureConfirmationFailure, "Invalid signature");
                    }
                    return true;
                }

                default:
                    return false;
            }
        }

        /// <summary>
        /// Each raw item of the token reference is turned into its typed object, such as a
        /// KeyIdentifierType.
        /// </summary>
        internal static IEnumerable<Object> GetSecurityTokenReferenceItems(SecurityTokenReferenceType securityTokenReference)
        => securityTokenReference.Items.Select(item => WsseTypeConverter.Instance.Deserialize(item)).Memoize();

        /// <summary>
        /// Only XmlElement entries of KeyInfo are deserialized; items of any other kind are
        /// skipped.
        /// </summary>
        internal static IEnumerable<Object> GetKeyInfoItems(KeyInfoType keyInfo)
        => keyInfo.Items.OfType<XmlElement>().Select(item => WsseTypeConverter.Instance.Deserialize(item)).Memoize();

        /// <summary>
        /// KeyInfo must hold exactly one SecurityTokenReference, which must hold exactly one
        /// KeyIdentifier. Single throws when there are none or several. The identifier must then be
        /// a base64 subject key identifier equal to the one derived from the certificate.
        /// </summary>
        private static void CheckEncryptedKeyCertificate(EncryptedKeyType encryptedKey, X509Certificate2 certificate)
        {
            var keyInfo            = encryptedKey.KeyInfo;
            var keyInfoItems       = GetKeyInfoItems(keyInfo);
            var securityTokenRef   = keyInfoItems.OfType<SecurityTokenReferenceType>().Single();
            var tokenRefs          = GetSecurityTokenReferenceItems(securityTokenRef);
            var keyIdentifier      = tokenRefs.OfType<KeyIdentifierType>().Single();

            if (keyIdentifier.ValueType != X509TokenProfile.SubjectKey)
            {
                throw new EncryptionException("ValueType attribute has not the expected value.");
            }

            if (keyIdentifier.EncodingType != SoapMessageSecurity.Base64Encoding)
            {
                throw new EncryptionException("EncodingType attribute has not the expected value.");
            }

            if (keyIdentifier.Value != EncodeCertificateSubjectKeyId(certificate))
            {
                throw new EncryptionException("Subject key identifier has not the expected value.");
            }
        }

        /// <summary>
        /// RawData is the DER form of the extension value, which starts with an OCTET STRING tag
        /// byte and a length byte. For a 20-byte identifier, RawData is 22 bytes (04 14 followed by
        /// the 20 bytes). Skipping offset 2 leaves the 20 identifier bytes, which encode to 28
        /// base64 characters. SingleOrDefault throws if the certificate carries more than one such
        /// extension.
        /// </summary>
        private static String EncodeCertificateSubjectKeyId(X509Certificate2 certificate, Int32 offset = 2)
        {
            // Let's see if the certificate contains a subject key identifier extension.
            var subjectKeyIdentifierExtension = certificate.Extensions.OfType<X509SubjectKeyIdentifierExtension>().SingleOrDefault();

            if (subjectKeyIdentifierExtension == null)
            {
                // No subject key identifier extension. Let's use the fingerprint as a subject key identifier.
                subjectKeyIdentifierExtension = new X509SubjectKeyIdentifierExtension(certificate.PublicKey, false);
            }

            // WSE subject key identifiers don't have the leading 2 bytes.
            return Convert.ToBase64String(subjectKeyIdentifierExtension.RawData, offset, subjectKeyIdentifierExtension.RawData.Length - offset);
        }

        private static Byte[] DecryptKey(EncryptedKeyType encryptedKey, X509Certificate2 certificate)
        {
            // Only inline cipher bytes are supported; any other CipherData item is rejected.
            if (encryptedKey.CipherData.Item is Byte[] cipherData)
            {
                var rsa = certificate.GetRSAPrivateKey();

                CheckKeyEncryptionMethod(encryptedKey, out var useOAEP);

                return EncryptedXml.DecryptKey(cipherData, rsa, useOAEP);
            }
            
            throw new EncryptionException("The cipher data has not the expected type.");
        }

        /// <summary>
        /// The URI comparison is exact and case-sensitive. rsa-oaep-mgf1p sets useOAEP to true,
        /// rsa-1_5 leaves it false, and every other algorithm throws.
        /// </summary>
        private static void CheckKeyEncryptionMethod(EncryptedKeyType encryptedKey, [UsedImplicitly] out Boolean useOAEP)
        {
            var algorithm = encryptedKey.EncryptionMethod.Algorithm;

            useOAEP = algorithm == "http://www.w3.org/2001/04/xmlenc#rsa-oaep-mgf1p";

            if (!useOAEP && algorithm != "http://www.w3.org/2001/04/xmlenc#rsa-1_5")
            {
                throw new EncryptionException("Invalid encryption algorithm.");
            }
        }
    }
}
