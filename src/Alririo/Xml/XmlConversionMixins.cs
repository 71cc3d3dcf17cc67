/*
 * Converts between the DOM types XmlDocument and XmlElement and the LINQ to XML types XDocument
 * and XElement. Most directions stream through an XmlNodeReader or a reader made with
 * CreateReader. Two shortcuts return the existing document instead of a copy: a root XmlElement
 * returns its own OwnerDocument, and an XElement that is its document's Root returns that
 * document.
 */
using System.Xml;
using System.Xml.Linq;

namespace Alririo.Xml
{
    public static class XmlConversionMixins
    {
        public static XDocument ToXDocument(this XmlDocument self)
        {
            using (var xmlNodeReader = new XmlNodeReader(self))
            {
                return XDocument.Load(xmlNodeReader);
            }
        }

        public static XElement ToXElement(this XmlDocument self)
        {
            using (var xmlNodeReader = new XmlNodeReader(self))
            {
                return XElement.Load(xmlNodeReader);
            }
        }

        /// <summary>
        /// XmlNodeReader over an element reads only that element's subtree, so siblings and the
        /// rest of the owner document are left out.
        /// </summary>
        public static XElement ToXElement(this XmlElement self)
        {
            using (var xmlNodeReader = new XmlNodeReader(self))
            {
                return XElement.Load(xmlNodeReader);
            }
        }

        public static XDocument ToXDocument(this XmlElement self)
        {
            using (var xmlNodeReader = new XmlNodeReader(self))
            {
                return XDocument.Load(xmlNodeReader);
            }
        }

        /// <summary>
        /// A root element returns its owner document itself, so changes to the result affect the
        /// source. Any other element is deep-copied by ImportNode into a new document that keeps
        /// whitespace.
        /// </summary>
        public static XmlDocument ToXmlDocument(this XmlElement self)
        {
            if (self.OwnerDocument.DocumentElement == self)
            {
                return self.OwnerDocument;
            }

            var result = new XmlDocument { PreserveWhitespace = true };
            result.AppendChild(result.ImportNode(self, true));

            return result;
        }

        public static XmlDocument ToXmlDocument(this XDocument self)
        {
            using (var xmlReader = self.CreateReader())
            {
                var result = new XmlDocument();
                result.Load(xmlReader);
                return result;
            }
        }

        /// <summary>
        /// Goes through the text form and loads it with PreserveWhitespace, so the line breaks that
        /// XDocument.ToString writes for indentation survive as whitespace nodes.
        /// </summary>
        public static XmlDocument ToXmlDocumentPreserveNewLines(this XDocument self)
        {
            var xml = self.ToString();
            var result = new XmlDocument { PreserveWhitespace = true };
            result.LoadXml(xml);
            return result;
        }

        public static XmlDocument ToXmlDocument(this XElement self)
        {
            using (var xmlReader = self.CreateReader())
            {
                var result = new XmlDocument();
                result.Load(xmlReader);
                return result;
            }
        }

        /// <summary>
        /// ReadNode creates the element in a new XmlDocument but never appends it, so the result
        /// has an owner document with no DocumentElement.
        /// </summary>
        public static XmlElement ToXmlElement(this XElement self)
        {
            using (var xmlReader = self.CreateReader())
            {
                return (XmlElement) new XmlDocument().ReadNode(xmlReader);
            }
        }

        public static XDocument ToXDocument(this XElement self)
        {
            // A detached element, or one below the root, is copied into a new XDocument with
            // whitespace preserved.
            return self.Document?.Root == self ? self.Document : XDocument.Load(self.CreateReader(), LoadOptions.PreserveWhitespace);
        }
    }
}
