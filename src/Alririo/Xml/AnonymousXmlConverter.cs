/*
 * Writes an object as indented UTF-8 XML text or as a document, and reads text or a document back
 * by asking rootElementType for the type that belongs to the root element; each call builds a new
 * XmlSerializer for the type at hand.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Alririo.Xml
{
    /// <summary>
    /// XmlSerializer front for a family of messages: the type to read is picked from the root
    /// element's local name, and written documents carry the given namespace prefixes.
    /// </summary>
    public class AnonymousXmlConverter
    {
        readonly Func<string, Type> rootElementType;
        readonly Func<XmlSerializerNamespaces> namespaces;
        readonly bool noXsiNamespace;

        public AnonymousXmlConverter(Func<string, Type> rootElementType, Func<XmlSerializerNamespaces> namespaces, bool noXsiNamespace)
        {
            this.rootElementType = rootElementType;
            this.namespaces = namespaces;
            this.noXsiNamespace = noXsiNamespace;
        }

        public XmlDocument ToXmlDocument(object value)
        {
            var document = new XmlDocument();
            document.LoadXml(Serialize(value));
            return document;
        }

        public string Serialize(object value)
        {
            var ns = namespaces();
            if (!noXsiNamespace)
            {
                ns.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            }
            // UTF8Encoding(false) writes no byte order mark, so the string decoded below has no
            // leading U+FEFF character.
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (var stream = new MemoryStream())
            {
                // The writer is disposed before the stream is read, so everything it buffered has
                // been flushed into the stream.
                using (var writer = XmlWriter.Create(stream, settings))
                {
                    new XmlSerializer(value.GetType()).Serialize(writer, value, ns);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Loads the text into a DOM first, so parsing and type lookup share the single path
        /// through Deserialize.
        /// </summary>
        public object Parse(string text)
        {
            var document = new XmlDocument();
            document.LoadXml(text);
            return Deserialize(document);
        }

        public object Deserialize(XmlDocument document)
        {
            // Only the local name chooses the type; the root element's namespace plays no part in
            // that choice.
            var type = rootElementType(document.DocumentElement.LocalName);
            using (var reader = new XmlNodeReader(document.DocumentElement))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
