/*
 * Holds XML as an immutable string built from DOM, LINQ to XML or raw text, optionally compacted.
 * It parses the text back into any of the four models with whitespace preserved.
 */
using System.Xml;
using System.Xml.Linq;

namespace Alririo.Xml
{
    public class XmlData
    {
        public static implicit operator string(XmlData xmlData)
        {
            return xmlData.Value;
        }

        /// <summary>
        /// DOM input is serialized with OuterXml and then handled like raw text.
        /// </summary>
        public XmlData(XmlDocument xmlDocument, bool removeWhiteSpaces = false) : this(xmlDocument.OuterXml, removeWhiteSpaces)
        {
        }

        public XmlData(XmlElement xmlElement, bool removeWhiteSpaces = false) : this(xmlElement.OuterXml, removeWhiteSpaces)
        {
        }

        public XmlData(XDocument xDocument, bool removeWhiteSpaces = false)
        {
            // Without compaction, SaveOptions.None still reformats LINQ input with indentation. It
            // is not a verbatim copy of the original whitespace.
            Value = removeWhiteSpaces ? xDocument.ToString(SaveOptions.DisableFormatting) : xDocument.ToString(SaveOptions.None);
        }

        public XmlData(XElement xElement, bool removeWhiteSpaces = false)
        {
            Value = removeWhiteSpaces ? xElement.ToString(SaveOptions.DisableFormatting) : xElement.ToString(SaveOptions.None);
        }

        public XmlData(string xmlText, bool removeWhiteSpaces = false)
        {
            // Raw text is stored verbatim unless compaction is asked for.
            Value = removeWhiteSpaces ? RemoveWhitespaces(xmlText) : xmlText;
        }

        public string Value { get; }

        public XmlData NormalizeLineBreaks()
        {
            // The new instance is built from the string with removeWhiteSpaces false, so the line
            // breaks are normalized and not compacted.
            return new XmlData(Value.NormalizeLineBreaks());
        }

        public XDocument ToXDocument()
        {
            return XDocument.Parse(Value, LoadOptions.PreserveWhitespace);
        }

        public XElement ToXElement()
        {
            return XElement.Parse(Value, LoadOptions.PreserveWhitespace);
        }

        public XmlDocument ToXmlDocument()
        {
            var result = new XmlDocument { PreserveWhitespace = true };
            result.LoadXml(Value);
            return result;
        }

        public XmlElement ToXmlElement()
        {
            return ToXmlDocument().DocumentElement;
        }

        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Parsing without PreserveWhitespace drops insignificant whitespace, and DisableFormatting
        /// writes no new indentation. For example, "&lt;a&gt;\n  &lt;b/&gt;\n&lt;/a&gt;" becomes
        /// "&lt;a&gt;&lt;b /&gt;&lt;/a&gt;".
        /// </summary>
        private static string RemoveWhitespaces(string xmlText)
        {
            return XDocument.Parse(xmlText).ToString(SaveOptions.DisableFormatting);
        }
    }
}
