/*
 * Request and reply roots of the Ping and CheckInteroperability calls, all in the ServiceTypes
 * namespace. Every member is a value type with no Specified flag, so each is always written: unset
 * times go out as DateTime.MinValue and unset numbers as 0.
 */
using System;
using System.Xml.Serialization;

namespace Kle.Xsd.V1
{
    /// <summary>
    /// The KLE service's Ping request and reply and its CheckInteroperability request and reply
    /// (IncidentDeclarationServiceTypes), the root elements Ping, PingResponse,
    /// CheckInteroperability and CheckInteroperabilityResponse.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("Ping", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public class PingType
    {
    }

    [Serializable]
    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("PingResponse", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public class PingResponseType
    {
        /// <summary>
        /// xs:dateTime text whose zone suffix follows DateTime.Kind: Utc gives Z, Unspecified gives
        /// none.
        /// </summary>
        public DateTime SystemDateAndTime { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("CheckInteroperability", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public class CheckInteroperabilityType
    {
        public DateTime SystemDateAndTime { get; set; }

        public decimal Operand1 { get; set; }

        public decimal Operand2 { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = Ns.ServiceTypes)]
    [XmlRoot("CheckInteroperabilityResponse", Namespace = Ns.ServiceTypes, IsNullable = false)]
    public class CheckInteroperabilityResponseType
    {
        public DateTime SystemDateAndTime { get; set; }

        public decimal Result { get; set; }
    }
}
