using System.Xml;
using System.Xml.Serialization;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// Provides .NET-friendly XML attributes for common surrogate
    /// WS-Security elements and attributes.
    /// </summary>
    public static class WsseAttributes
    {
        /// <summary>
        /// Generates <c>wsu:Id</c> XML attributes.
        /// </summary>
        /// <remarks>
        /// Intended for direct use by custom classes that will
        /// use XmlSerializer to generate WS-Security envelopes.
        /// </remarks>
        public static XmlAttribute WsuId(string id)
        {
            // The prefix and namespace both come from WsseNamespaces.Wsu, so the attribute always
            // serializes as wsu:Id in the same namespace the Wsu prefix declares.
            var attribute = XmlAttributeFactory.CreateAttribute(WsseNamespaces.Wsu.Name, "Id", WsseNamespaces.Wsu.Namespace);
            attribute.Value = id;
            return attribute;
        }
    }
}
