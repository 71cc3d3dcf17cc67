using System.Linq;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// Provides set of custom ID attrbutes resolution mechanism.
    /// </summary>
    internal class CustomIdSignedXml : SignedXml
    {
        private static readonly string[] IdAttrs = new[] { "Id" };

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIdSignedXml"/> class.
        /// </summary>
        /// <param name="document">XML document to sign.</param>
        public CustomIdSignedXml(XmlDocument document)
          : base(document)
        {
        }

        /// <inheritdoc />
        public override XmlElement GetIdElement(XmlDocument document, string id)
        {
            // These specific analyzer warnings are disabled because we don't care about
            // performance in this loop as we only execute it if the base implementation fails.
            // In practice the number of attributes is also quite small.
#pragma warning disable CA1062 // Validate arguments of public methods
#pragma warning disable CA1309 // Use ordinal StringComparison
#pragma warning disable CA1310 // Specify StringComparison

            // Delegate to base type first.
            var result = base.GetIdElement(document, id);

            if (result != null)
            {
                return result;
            }

            // Try our custom ID attributes.
            foreach (var idAttr in IdAttrs)
            {
                result = document.SelectNodes("//*").OfType<XmlElement>().FirstOrDefault(element => element.Attributes.OfType<XmlAttribute>().Any(attribute => attribute.LocalName == idAttr && attribute.Value == id));

                if (result != null)
                {
                    break;
                }
            }

            return result;
#pragma warning restore CA1062 // Validate arguments of public methods
#pragma warning restore CA1309 // Use ordinal StringComparison
#pragma warning restore CA1310 // Specify StringComparison
        }
    }
}
