using System.Xml;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// Contains encapsulated factory functions for XML attribute objects used in SOAP.
    /// </summary>
    public static class SoapAttributes
    {
        /// <summary>
        /// Creates a new <c>s:mustUnderstand</c> <see cref="XmlAttribute"/> with the given value.
        /// </summary>
        /// <param name="value">The value of the XML attribute.</param>
        public static XmlAttribute MustUnderstand(string value)
        {
            // The attribute always uses the SOAP 1.1 prefix and namespace, whatever envelope
            // version the message is built with.
            var result = XmlAttributeFactory.CreateAttribute(
                SoapNamespaces.S11.Name,
                "mustUnderstand",
                SoapNamespaces.S11.Namespace);

#pragma warning disable CA1062 // Validate arguments of public methods
            result.Value = value;
#pragma warning restore CA1062 // Validate arguments of public methods

            return result;
        }
    }
}
