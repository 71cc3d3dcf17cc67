/*
 * Parses ten schema texts from embedded resources into one compiled schema set, created once as
 * the static Instance that other code assigns to documents before validating them. The private
 * constructor disables external resolution, parses each resource text in order, adds each schema
 * and then compiles the set.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using Alririo.Xml.Security.Properties;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// A combined schema of all the known security-related XML specs.
    /// </summary>
    public class SecuritySchema : XmlSchemaSet
    {
        /// <summary>
        /// The one and only combined schema instance.
        /// </summary>
        public static readonly SecuritySchema Instance = new SecuritySchema();

        private SecuritySchema()
        {
#pragma warning disable CA1062 // Validate arguments of public methods

            // With no resolver, imports and includes are not fetched from outside, so every
            // referenced schema must be among the embedded resources.
            XmlResolver = null;

            SchemaResources
                .Select(x => ParseSchema(x))
                .ForEach(x => Add(x));

            // Compilation happens in the static initializer, so a compile failure surfaces as a
            // TypeInitializationException on first access to Instance.
            Compile();
#pragma warning restore CA1062 // Validate arguments of public methods
        }

        private static IEnumerable<string> SchemaResources
        {
            get
            {
                yield return Resources.soap_env11;
                yield return Resources.soap_env12;
                yield return Resources.wsse_secext10;
                yield return Resources.wsse_secext11;
                yield return Resources.wsse_utility10;
                yield return Resources.xenc10;
                yield return Resources.xenc11;
                yield return Resources.xml;
                yield return Resources.xmlc14n;
                yield return Resources.xmldsig;
            }
        }

        private static XmlSchema ParseSchema(string schemaContent)
        {
            using (var reader = new StringReader(schemaContent))
            {
                // With a null event handler, a malformed schema throws instead of being reported
                // and skipped.
                return XmlSchema.Read(reader, null);
            }
        }
    }
}
