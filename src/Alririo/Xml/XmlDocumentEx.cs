/*
 * Builds XmlDocument instances from a string or an XmlReader, keeping whitespace by default; the
 * SOAP path parses the string first and then hands the document to FromSoapMutable.
 */
using System.Xml;

namespace Alririo.Xml
{
    public static class XmlDocumentEx
    {
        /// <summary>
        /// Converts data sent by SOAP into usable XML data.
        /// </summary>
        public static XmlDocument ParseSoap(string soapData, bool preserveWhiteSpace = true)
        {
            return Parse(soapData, preserveWhiteSpace).FromSoapMutable();
        }

        public static XmlDocument Parse(string data, bool preserveWhiteSpace = true)
        {
            // A null XmlResolver stops external resources such as DTDs and entities from being
            // fetched while the string loads.
            var ret = new XmlDocument {PreserveWhitespace = preserveWhiteSpace, XmlResolver = null};
            ret.LoadXml(data);
            return ret;
        }
        
        public static XmlDocument Parse(XmlReader reader, bool preserveWhiteSpace = true)
        {
            var ret = new XmlDocument {PreserveWhitespace = preserveWhiteSpace};
            ret.Load(reader);
            return ret;
        }
    }
}
