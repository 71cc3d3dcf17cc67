using System.Xml;
using System.Xml.Schema;

namespace Alririo.Xml
{
    public static class XmlValidationExtensions
    {
        /// <summary>
        /// Validates the document against the schema set; the first error or warning throws
        /// XmlSchemaValidationException.
        /// </summary>
        public static void Validate(this XmlDocument document, XmlSchemaSet schemas)
        {
            document.Schemas = schemas;
            document.Validate((sender, e) => throw e.Exception);
        }
    }
}
