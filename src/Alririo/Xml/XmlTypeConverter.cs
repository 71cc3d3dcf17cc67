/*
 * Turns XML text, files, streams and DOM trees into objects, and objects back into DOM trees, with
 * XmlSerializer. Untyped reads load an XmlDocument that keeps whitespace, ask an IXmlTypeResolver
 * for the class registered under the root element's name and namespace, and deserialize through an
 * XmlNodeReader; when no class is registered, the raw XmlElement is returned. Writes go through an
 * unindented string that is parsed again into an XmlDocument. Small helpers create attributes on
 * one shared document, step an XmlReader to elements and format UTC timestamps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Alririo.Xml
{
    public interface IXmlTypeResolver
    {
        /// <summary>
        /// The type of a root element, or null when none is registered.
        /// </summary>
        Type this[XmlQualifiedName rootName] { get; }
    }

    /// <summary>
    /// Lookups need an exact match of both local name and namespace, since XmlQualifiedName
    /// equality compares the two.
    /// </summary>
    public class XmlTypeResolver : IXmlTypeResolver
    {
        private readonly Dictionary<XmlQualifiedName, Type> types = new Dictionary<XmlQualifiedName, Type>();

        /// <summary>
        /// A miss gives null instead of throwing, which XmlTypeConverter treats as keeping the
        /// element.
        /// </summary>
        public Type this[XmlQualifiedName rootName] => types.TryGetValue(rootName, out var type) ? type : null;

        /// <summary>
        /// Registers T under the element name and namespace of its XmlRoot (else XmlType) attribute.
        /// </summary>
        protected void Register<T>()
        {
            var root = typeof(T).GetCustomAttribute<XmlRootAttribute>();
            var xmlType = typeof(T).GetCustomAttribute<XmlTypeAttribute>();
            // Null or empty names fall through. Envelope1 has XmlRoot("Envelope") and registers as
            // Envelope in SOAP 1.2; Envelope's XmlRoot carries no name and its XmlType no
            // TypeName, so the class name Envelope is used with SOAP 1.1.
            var name = root?.ElementName is { Length: > 0 } elementName ? elementName : xmlType?.TypeName is { Length: > 0 } typeName ? typeName : typeof(T).Name;
            // The namespace falls back the same way, ending at the empty string. Assigning by
            // index means a later class registered under the same name replaces the earlier one
            // instead of throwing.
            types[new XmlQualifiedName(name, root?.Namespace ?? xmlType?.Namespace ?? string.Empty)] = typeof(T);
        }
    }

    /// <summary>
    /// XmlSerializer conversions with fixed namespace prefixes. An element whose root the resolver
    /// does not know is returned as the XmlElement itself.
    /// </summary>
    public class XmlTypeConverter
    {
        private readonly XmlSerializerNamespaces defaultNamespaces;

        public XmlTypeConverter(XmlSerializerNamespaces defaultNamespaces, bool noXsiNamespace)
        {
            // Copies the entries, so later edits to the caller's set do not reach this converter.
            this.defaultNamespaces = new XmlSerializerNamespaces(defaultNamespaces ?? new XmlSerializerNamespaces());
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // xsi and xsd declarations; it is added only when no prefixes were given at all.
            if (noXsiNamespace && this.defaultNamespaces.Count == 0)
            {
                this.defaultNamespaces.Add(string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// The text, path, stream and reader-factory overloads all load an XmlDocument first and
        /// end in the XmlElement overload.
        /// </summary>
        public object Parse(IXmlTypeResolver resolver, string text) => Deserialize(resolver, Load(() => new StringReader(text)));

        public object Deserialize(IXmlTypeResolver resolver, string path) => Deserialize(resolver, Load(() => File.OpenText(path)));

        /// <summary>
        /// Disposing the StreamReader after loading also closes the caller's stream.
        /// </summary>
        public object Deserialize(IXmlTypeResolver resolver, Stream stream) => Deserialize(resolver, Load(() => new StreamReader(stream)));

        public object Deserialize(IXmlTypeResolver resolver, Func<TextReader> readerFactory) => Deserialize(resolver, Load(readerFactory));

        public object Deserialize(IXmlTypeResolver resolver, XDocument document) => Deserialize(resolver, document.ToXmlDocument());

        public object Deserialize(IXmlTypeResolver resolver, XmlDocument document) => Deserialize(resolver, document.DocumentElement);

        public object Deserialize(IXmlTypeResolver resolver, XmlElement element)
        {
            var type = resolver[new XmlQualifiedName(element.LocalName, element.NamespaceURI)];
            // An unregistered root comes back as the XmlElement itself, so callers have to test
            // the type of the result.
            return type == null ? element : Deserialize(type, element);
        }

        /// <summary>
        /// Reads straight from the text, with no resolver and no XmlDocument in between; the root
        /// must be the one that T's attributes declare, or the serializer throws.
        /// </summary>
        public T Parse<T>(string text)
        {
            using (var reader = new StringReader(text))
            {
                return (T) new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public T Deserialize<T>(XmlDocument document) => Deserialize<T>(document.DocumentElement);

        public T Deserialize<T>(XmlElement element) => (T) Deserialize(typeof(T), element);

        public XmlDocument ToXmlDocument(object value, bool preserveWhitespace, XmlSerializerNamespaces namespaces)
        {
            var result = new XmlDocument { PreserveWhitespace = preserveWhitespace };
            // Written without indentation: signatures are computed over the text as it is.
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = false, OmitXmlDeclaration = true }))
            {
                // A null namespaces argument falls back to the set built in the constructor.
                new XmlSerializer(value.GetType()).Serialize(writer, value, namespaces ?? defaultNamespaces);
            }

            // PreserveWhitespace is set before LoadXml so that whitespace text nodes survive the
            // reparse.
            result.LoadXml(text.ToString());

            return result;
        }

        /// <summary>
        /// Parses with whitespace kept and returns the root, which still belongs to the new
        /// XmlDocument and has to be imported before it is appended into another document's tree.
        /// </summary>
        public XmlElement ToXmlElement(object value, XmlSerializerNamespaces namespaces) => ToXmlDocument(value, true, namespaces).DocumentElement;

        private static object Deserialize(Type type, XmlElement element)
        {
            // XmlNodeReader reads the element's subtree in place, so no round trip through text is
            // needed.
            using (var reader = new XmlNodeReader(element))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        private static XmlDocument Load(Func<TextReader> readerFactory)
        {
            // Whitespace nodes are kept so the loaded tree matches the source text.
            var result = new XmlDocument { PreserveWhitespace = true };
            using (var reader = readerFactory())
            {
                result.Load(reader);
            }

            return result;
        }
    }

    public static class XmlAttributeFactory
    {
        /// <summary>
        /// One shared document owns every attribute created here; XmlDocument is not safe for
        /// concurrent use, hence the lock around each creation.
        /// </summary>
        private static readonly XmlDocument Document = new XmlDocument();

        public static XmlAttribute CreateAttribute(string prefix, string localName, string namespaceUri)
        {
            lock (Document)
            {
                // The attribute belongs to the shared document; it can sit in an XmlAnyAttribute
                // array, but adding it to another XmlDocument's tree needs an import first.
                return Document.CreateAttribute(prefix, localName, namespaceUri);
            }
        }
    }

    public static class AlririoXml_Extensions
    {
        /// <summary>
        /// The name of the first element, or null when there is none.
        /// </summary>
        public static XmlQualifiedName GetRootElementQualifiedName(this XmlReader self) => self.MoveToNextElement() ? new XmlQualifiedName(self.LocalName, self.NamespaceURI) : null;

        /// <summary>
        /// Reads on until the reader stands on an element; false at the end.
        /// </summary>
        public static bool MoveToNextElement(this XmlReader self)
        {
            // Read comes first, so a reader already on an element moves past it: on <a><b/></a>
            // positioned at a, the call stops on b.
            while (self.Read())
            {
                if (self.NodeType == XmlNodeType.Element)
                {
                    return true;
                }
            }

            return false;
        }

        public static string AsText(this XmlDocument self) => self.OuterXml;

        public static string ToString(this XmlNode self, Indent indent) => self.OuterXml;

        /// <summary>
        /// The UTC xs:dateTime form with milliseconds, as WS-Security timestamps have it.
        /// </summary>
        public static string ToXmlString(this DateTimeOffset self) => self.UtcDateTime.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", System.Globalization.CultureInfo.InvariantCulture);
    }
}
