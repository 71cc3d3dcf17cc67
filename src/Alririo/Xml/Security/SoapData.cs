/*
 * Holds SOAP message text on top of XmlData, built from an XmlDocument, an XDocument or a string.
 * IsValid looks only at the first element reached and turns XML parse errors into false. The body
 * accessors deserialize the whole text as an Envelope and return its single body child.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Xml.Serialization;
using JetBrains.Annotations;


namespace Alririo.Xml.Security
{
    public class SoapData : XmlData
    {
        [PublicAPI]
        public SoapData(XmlDocument document, Boolean removeWhiteSpace = false) 
        : base(document, removeWhiteSpace) {}

        [PublicAPI]
        public SoapData(XDocument document, Boolean removeWhiteSpace = false) : base(document, removeWhiteSpace) {}

        [PublicAPI]
        public SoapData(String value, Boolean removeWhiteSpace = false) : base(value, removeWhiteSpace) {}

        public Boolean IsValid()
        {
            if (String.IsNullOrEmpty(Value))
            {
                return false;
            }

            try
            {
                using (var reader = new StringReader(Value))
                {
                    using (var xmlReader = XmlReader.Create(reader))
                    {
                        // Only the namespace of that first element is compared with the S11
                        // namespace; the rest of the message is never read.
                        return xmlReader.MoveToNextElement() && xmlReader.NamespaceURI == SoapNamespaces.S11.Namespace;
                    }
                }
            }
            catch (XmlException)
            {
                return false;
            }
        }

        public XmlElement GetBodyElement()
        {
            // Returns null when Body, its content or its children are absent. SingleOrDefault
            // throws if the body holds more than one element.
            return SoapTypeConverter.Instance.Parse<Envelope>(Value).Body?.Any?.SingleOrDefault();
        }

        public XmlDocument GetBodyDocument() => GetBodyElement()?.ToXmlDocument();
    }
}
