/*
 * Gives a typed view over an XElement for a SOAP Fault, exposing its faultcode, faultstring,
 * faultactor and detail children through tag enums. TryCreate returns null when the element name
 * differs from the Fault tag's name. TryLoad and TryParse therefore yield null for other
 * documents, but they still throw when the source cannot be loaded or parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alririo.ComponentModel;
using Alririo.Xml.Linq;
using JetBrains.Annotations;
using XElement = System.Xml.Linq.XElement;


namespace Alririo.Xml.Security
{
    public class SoapFault : XModelElement<SoapFaultTag>
    {
        [PublicAPI]
        public static SoapFault TryLoad(String uri) => TryCreate(XElement.Load(uri));

        [PublicAPI]
        public static SoapFault TryParse(String text) => TryCreate(XElement.Parse(text));

        [PublicAPI]
        public static SoapFault TryCreate(XElement element)
        {
            var soapFaultTag = RTag.Create(SoapFaultTag.Fault);

            if (soapFaultTag.XName() == element.Name)
            {
                return new SoapFault(soapFaultTag, element);
            }
            return null;
        }

        /// <summary>
        /// The explicit string conversion of an XElement gives null when the child is missing, so
        /// absent fields read as null rather than throwing.
        /// </summary>
        [PublicAPI]
        public String FaultCode   => (String) ChildElement(SoapFaultChildTag.FaultCode);

        [PublicAPI]
        public String FaultString => (String) ChildElement(SoapFaultChildTag.FaultString);

        [PublicAPI]
        public String FaultActor  => (String) ChildElement(SoapFaultChildTag.FaultActor);

        /// <summary>
        /// A missing detail child yields an empty sequence, never null.
        /// </summary>
        [PublicAPI]
        public IEnumerable<XElement> Detail => ChildElement(SoapFaultChildTag.Detail)?.Elements() ?? Enumerable.Empty<XElement>();

        private SoapFault(RTag<SoapFaultTag> faultTag, XElement element) : base(faultTag, element) {}

        [RTag((String) null)]
        public enum SoapFaultChildTag
        {
            [RTag("faultcode")]
            FaultCode,

            [RTag("faultstring")]
            FaultString,

            [RTag("faultactor")]
            FaultActor,

            [RTag("detail")]
            Detail
        }
    }
}
