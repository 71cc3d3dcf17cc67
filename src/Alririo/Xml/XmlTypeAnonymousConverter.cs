/*
 * Lets callers parse or deserialize XML without naming a target type, by binding one
 * IXmlTypeResolver at construction. Each public member passes that stored resolver to the matching
 * overload inherited from XmlTypeConverter and returns the result as object. The default
 * namespaces and the noXsiNamespace flag go straight to the base constructor.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Alririo.Xml
{
    public class XmlTypeAnonymousConverter : XmlTypeConverter
    {
        /// <summary>
        /// The resolver every forwarding overload passes to the base class. It is set once in the
        /// constructor.
        /// </summary>
        private readonly IXmlTypeResolver typeResolver;

        public XmlTypeAnonymousConverter(IXmlTypeResolver typeResolver, XmlSerializerNamespaces defaultNamespaces, bool noXsiNamespace = false) : base(defaultNamespaces, noXsiNamespace)
        {
            this.typeResolver = typeResolver;
        }

        public object Parse(string text)
        {
            return Parse(typeResolver, text);
        }

        public object Deserialize(string path)
        {
            return Deserialize(typeResolver, path);
        }

        public object Deserialize(Stream stream)
        {
            return Deserialize(typeResolver, stream);
        }

        public object Deserialize(Func<TextReader> readerFactory)
        {
            return Deserialize(typeResolver, readerFactory);
        }

        public object Deserialize(XDocument document)
        {
            return Deserialize(typeResolver, document);
        }

        public object Deserialize(XmlDocument document)
        {
            return Deserialize(typeResolver, document);
        }

        public object Deserialize(XmlElement element)
        {
            return Deserialize(typeResolver, element);
        }
    }
}
