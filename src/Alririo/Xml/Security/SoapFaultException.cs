/*
 * Raises an exception that carries a deserialized SOAP Fault, with the fault element's unindented
 * XML as its message. TryParse reads the element's outer XML and checks only that the first
 * element's local name is Fault, in any namespace. It returns null otherwise.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using JetBrains.Annotations;


namespace Alririo.Xml.Security
{
    [Serializable]
    public sealed class SoapFaultException : Exception
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized copy of the exception keeps its message
        /// and inner exception but not the fault object.
        /// </summary>
        [NonSerialized]
        private readonly Fault fault;

        public static SoapFaultException TryParse(XmlElement xmlElement, Exception innerException)
        {
            using (var reader = new StringReader(xmlElement.OuterXml))
            {
                using (var xmlReader = XmlReader.Create(reader))
                {
                    if (xmlReader.MoveToNextElement() && xmlReader.LocalName == "Fault")
                    {
                        var text  = xmlElement.ToString(Indent.Zero);
                        var fault = SoapTypeConverter.Instance.Deserialize<Fault>(xmlElement);

                        return new SoapFaultException(fault, text, innerException);
                    }
                    return null;
                }
            }
        }

        private SoapFaultException(Fault fault, String message, Exception innerException)
        : base(message, innerException)
        {
            this.fault = fault;
        }

        [PublicAPI]
        public Fault Fault => fault;

        /// <summary>
        /// Returns the first element inside the fault's detail, or null when detail or its content
        /// is absent.
        /// </summary>
        [PublicAPI]
        public XmlElement Detail => Fault.detail?.Any?.FirstOrDefault();
    }
}
