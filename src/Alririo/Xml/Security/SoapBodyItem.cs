/*
 * Wraps each child element of a SOAP Body, deserializing it into a typed item, and can decrypt
 * that element in place when it is encrypted data tied to a given encrypted key. Decrypt first
 * checks that the key's reference list names the data's Id, then that the data's KeyInfo points
 * back at that key and that the algorithm is AES-256-CBC. Only after these checks does it load the
 * element into EncryptedData and decrypt it. The plaintext then replaces the element inside the
 * parser's shared Document, so XmlElement is no longer in that document afterwards while Item
 * still holds the encrypted form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Alririo.Security;

namespace Alririo.Xml.Security
{
    public class SoapBodyItem
    {
        public static IEnumerable<SoapBodyItem> Parse(SoapParser parser, XmlElement parentElement)
        {
            // Only direct element children of the Body become items, and a null Body gives no
            // items because SelectElements returns an empty sequence for a null parent.
            return parser.SelectElements(parentElement, "./*").Select(bodyElement => new SoapBodyItem(parser, bodyElement)).Memoize();
        }

        /// <summary>
        /// Deserialization runs here, once per body element, so Item reflects the element as it was
        /// before any decryption.
        /// </summary>
        private SoapBodyItem(SoapParser parent, XmlElement xmlElement)
        {
            SoapParser = parent;
            XmlElement = xmlElement;
            Item = WsseTypeConverter.Instance.Deserialize(XmlElement);
        }

        public SoapParser SoapParser { get; }

        public object Item { get; }

        public XmlElement XmlElement { get; }

        /// <summary>
        /// Returns false without touching the document when the item is not encrypted data or the
        /// key does not reference it, so a caller can offer one key to every body item. Returns
        /// true only after the plaintext has replaced the element. A failed reference or algorithm
        /// check throws EncryptionException instead.
        /// </summary>
        public bool Decrypt(EncryptedKeyType encryptedKey, byte[] decryptedKey)
        {
            if (Item is EncryptedDataType encryptedData && GetEncryptedDataReference(encryptedKey, encryptedData) != null)
            {
                CheckEncryptionReferences(encryptedKey, encryptedData);
                CheckDataEncryptionMethod(encryptedData, "http://www.w3.org/2001/04/xmlenc#aes256-cbc");
                DecryptBody(decryptedKey);
                return true;
            }

            return false;
        }

        private void DecryptBody(byte[] decryptedKey)
        {
            var encryptedData = CreateEncryptedData(XmlElement);
            // Bound to the parser's own document so that ReplaceData below edits the same
            // XmlDocument that SoapParser returns as DecryptedDocument.
            var encryptedXml = new EncryptedXml(SoapParser.Document);

            // Decrypt body data replacing encrypted XML element with the decrypted content.
            using (var encryptionAlgorithm = GetEncryptionAlgorithm(decryptedKey))
            {
                var decryptedData = encryptedXml.DecryptData(encryptedData, encryptionAlgorithm);
                encryptedXml.ReplaceData(XmlElement, decryptedData);
            }
        }

        private static ReferenceType1 GetEncryptedDataReference(EncryptedKeyType encryptedKey, EncryptedDataType encryptedData)
        {
            // Check reference between encrypted key and encrypted data.
            var encryptedDataId = SoapBuilder.GenerateReferenceId(encryptedData.Id);
            // Yields null when no reference matches, and throws InvalidOperationException when two
            // references carry the same URI. That exception is not wrapped, so it leaves Decrypt
            // as is.
            return encryptedKey.ReferenceList.Items.SingleOrDefault(reference => reference.URI == encryptedDataId);
        }

        private static void CheckEncryptionReferences(EncryptedKeyType encryptedKey, EncryptedDataType encryptedData)
        {
            // Check references between key and encrypted data.
            var encryptedKeyId = SoapBuilder.GenerateReferenceId(encryptedKey.Id);
            try
            {
                // Every SecurityTokenReference in KeyInfo must hold exactly one ReferenceType2,
                // and exactly one of those must point at the key. Any exception from the chain,
                // including no match or several matches, is rethrown as EncryptionException.
                SecurityItem.GetKeyInfoItems(encryptedData.KeyInfo).OfType<SecurityTokenReferenceType>()
                        .Select(keyReference => SecurityItem.GetSecurityTokenReferenceItems(keyReference).OfType<ReferenceType2>().Single())
                        .Single(reference => reference.URI == encryptedKeyId);
            }
            catch (Exception e)
            {
                throw new EncryptionException("Encrypted data should reference one encrypted key.", e);
            }
        }

        private static void CheckDataEncryptionMethod(EncryptedDataType encryptedData, string expectedAlgorithm)
        {
            // The comparison is an exact, case-sensitive string match against the algorithm URI,
            // so any other value is refused.
            if (encryptedData.EncryptionMethod.Algorithm != expectedAlgorithm)
            {
                throw new EncryptionException("Invalid encryption algorithm.");
            }
        }

        private static EncryptedData CreateEncryptedData(XmlElement encryptedDataElement)
        {
            var encryptedData = new EncryptedData();
            try
            {
                // Failures while reading the element's XML structure surface as
                // EncryptionException, keeping the exception type consistent for callers of
                // Decrypt.
                encryptedData.LoadXml(encryptedDataElement);
            }
            catch (Exception e)
            {
                throw new EncryptionException("Invalid encryption.", e);
            }

            return encryptedData;
        }

        private static SymmetricAlgorithm GetEncryptionAlgorithm(byte[] decryptedKey)
        {
            // No IV is set here because DecryptData supplies it for the cipher data. The key must
            // be a valid AES length, for example 32 bytes for AES-256, or the Key setter throws
            // CryptographicException.
            return new AesCryptoServiceProvider { Key = decryptedKey, Mode = CipherMode.CBC };
        }
    }
}
