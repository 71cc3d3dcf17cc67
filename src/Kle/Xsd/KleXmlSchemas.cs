using System.Xml.Schema;
using Mibelio.Base;
using Mibelio.Data;

namespace Kle.Xsd
{
    public static class KleXmlSchemas
    {
        /// <summary>
        /// The schema set of the KLE version the program speaks.
        /// </summary>
        public static XmlSchemaSet Get() => KleSchema.Get(KleVersion.V1);
    }
}
