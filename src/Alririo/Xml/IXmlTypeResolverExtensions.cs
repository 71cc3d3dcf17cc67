/*
 * Maps the root element of an XML stream or text to a Type by reading only the root's qualified
 * name and passing it to the resolver's indexer. When no root name is found, it falls back to
 * typeof(XmlElement).
 */
using System;
using System.IO;
using System.Xml;

namespace Alririo.Xml
{
    public static class IXmlTypeResolverExtensions
    {
        public static Type ResolveRootElement(this IXmlTypeResolver self, Stream stream)
        {
            return ResolveRootElement(self, XmlReader.Create(stream));
        }

        public static Type ResolveRootElement(this IXmlTypeResolver self, TextReader reader)
        {
            return ResolveRootElement(self, XmlReader.Create(reader));
        }

        private static Type ResolveRootElement(this IXmlTypeResolver self, XmlReader xmlReader)
        {
            // Disposing the XmlReader leaves the caller's stream or TextReader open, because
            // XmlReader.Create does not close its input by default.
            using (xmlReader)
            {
                var rootQName = xmlReader.GetRootElementQualifiedName();
                return rootQName == null ? typeof(XmlElement) : self[rootQName];
            }
        }
    }
}
