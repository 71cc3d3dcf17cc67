/*
 * Holds what Parse produced: the copy taken before decryption (null unless requested), the
 * document after any decryption, and the body's first element. BodyDocument is built from that
 * element once, on first access, and is null when there is no element.
 */
using System;
using System.Xml;

namespace Alririo.Xml.Security
{
    public class SoapParserResult
    {
        private readonly Lazy<XmlDocument> bodyDocument;

        public SoapParserResult(XmlDocument encryptedDocument, XmlDocument decryptedDocument, XmlElement bodyElement)
        {
            EncryptedDocument = encryptedDocument;
            DecryptedDocument = decryptedDocument;
            BodyElement = bodyElement;
            bodyDocument = new Lazy<XmlDocument>(() => BodyElement?.ToXmlDocument());
        }

        public XmlDocument EncryptedDocument { get; }

        public XmlDocument DecryptedDocument { get; }

        public XmlElement BodyElement { get; }

        public XmlDocument BodyDocument => bodyDocument.Value;
    }
}
