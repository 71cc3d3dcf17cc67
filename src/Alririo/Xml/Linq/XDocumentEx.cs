/*
 * Parses text into XDocument, sending SOAP input through the XmlDocument helpers before conversion
 * and plain input straight to XDocument.Parse.
 */
using System.Xml;
using System.Xml.Linq;

namespace Alririo.Xml.Linq
{
    public static class XDocumentEx
    {
        public static XDocument ParseSoap(string soapData, bool preserveWhiteSpace = false)
        {
            // Whitespace is settled by the first parse, so the conversion keeps whatever that
            // parse left.
            return XmlDocumentEx.ParseSoap(soapData, preserveWhiteSpace).ToXDocument(null,
                LoadOptions.PreserveWhitespace);
        }
        
        public static XDocument Parse(string data, bool preserveWhiteSpace = false)
        {
            return XDocument.Parse(data, preserveWhiteSpace ? LoadOptions.PreserveWhitespace : LoadOptions.None);
        }
    }
}
