using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Alririo.Xml.Security
{
    /// <summary>
    /// Holds the result of <see cref="SoapBuilder.Build(SoapBuilderOptions?)"/>
    /// as well as ancillary output used for response matching.
    /// </summary>
    public class SoapBuilderResult
    {
        /// <summary>
        /// The SOAP document before the security elements
        /// configured in the <see cref="SoapBuilderOptions"/> are applied.
        /// </summary>
        public XmlDocument? SoapDocument { get; internal set; }

        /// <summary>
        /// The signed SOAP document populated with the signature
        /// elements configured in the <see cref="SoapBuilderOptions"/>.
        /// </summary>
        public XmlDocument? SignedDocument { get; internal set; }

        /// <summary>
        /// The encrypted SOAP document populated with security elements
        /// configured in the <see cref="SoapBuilderOptions"/>.
        /// </summary>
        public XmlDocument? EncryptedDocument { get; internal set; }

        /// <summary>
        /// Collection of all signature values, useful for response matching.
        /// </summary>
        public IEnumerable<byte[]> SignatureValues { get; internal set; } = Enumerable.Empty<byte[]>();
    }
}
