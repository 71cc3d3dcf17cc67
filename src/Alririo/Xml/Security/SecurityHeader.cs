/*
 * Wraps each element with local name Security, in any namespace, found directly under the given
 * parent. Each one becomes a SecurityHeaderType plus a list of SecurityItem children. Signature
 * checks, confirmation checks and decryption are handed to every item in turn. Each item shares
 * one enumerator with the others, so a matching item takes the next value in document order.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.Xml;
using JetBrains.Annotations;


namespace Alririo.Xml.Security
{
    public class SecurityHeader
    {
        [PublicAPI]
        public static IEnumerable<SecurityHeader> Parse(SoapParser parser, XmlElement parentElement)
        => parser
           .SelectElements(parentElement, "./*[local-name()='Security']")
           .Select(xmlElement => new SecurityHeader(parser, xmlElement))
           .Memoize();

        private SecurityHeader(SoapParser parser, XmlElement xmlElement)
        {
            SoapParser  = parser;
            XmlElement  = xmlElement;
            // The same element is read twice: once as a whole into Security, and once child by
            // child into Items.
            Security    = WsseTypeConverter.Instance.Deserialize<SecurityHeaderType>(xmlElement);
            Items       = SecurityItem.Parse(this, XmlElement);
        }

        [PublicAPI]
        public SoapParser SoapParser { get; }

        [PublicAPI]
        public SecurityHeaderType Security { get; }

        [PublicAPI]
        public XmlElement XmlElement { get; private set; }

        [PublicAPI]
        public IEnumerable<SecurityItem> Items { get; private set; }

        [PublicAPI]
        public XmlDocument Document => SoapParser.Document;

        /// <summary>
        /// A single certificate enumerator serves all items, so the certificates must be listed in
        /// the order the Signature elements appear.
        /// </summary>
        internal void CheckSignatures(IEnumerator<X509Certificate2> certificateEnumerator)
        {
            Items.ForEach(item => item.CheckSignature(certificateEnumerator));
        }

        internal void CheckSignatureConfirmations(IEnumerator<Byte[]> signatureValueEnumerator)
        {
            Items.ForEach(item => item.CheckSignatureConfirmations(signatureValueEnumerator));
        }

        internal SecurityHeader Decrypt(SoapParserOptions options, IEnumerator<X509Certificate2> certificateEnumerator)
        {
            // Items whose Decrypt returns true are dropped, whether or not a certificate was
            // available. ToArray forces the decryption to run here, once, instead of on each later
            // enumeration of Items.
            Items = Items.Where(item => !item.Decrypt(options, certificateEnumerator)).ToArray();

            return this;
        }

        /// <summary>
        /// Selection is by the deserialized runtime type, so this yields nothing once Decrypt has
        /// removed the key items from Items.
        /// </summary>
        internal IEnumerable<SecurityItem> EncryptedKeys => Items.Where(item => item.Item is EncryptedKeyType);
    }
}
