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
    [XmlType(Namespace = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes")]
    [XmlRoot("Ping", Namespace = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes", IsNullable = false)]
    public class PingType
    {
    }

    [Serializable]
    [XmlType(Namespace = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes")]
    [XmlRoot("PingResponse", Namespace = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes", IsNullable = false)]
    public class PingResponseType
    {
        public DateTime SystemDateAndTime { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes")]
    [XmlRoot("CheckInteroperability", Namespace = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes", IsNullable = false)]
    public class CheckInteroperabilityType
    {
        public DateTime SystemDateAndTime { get; set; }

        public decimal Operand1 { get; set; }

        public decimal Operand2 { get; set; }
    }

    [Serializable]
    [XmlType(Namespace = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes")]
    [XmlRoot("CheckInteroperabilityResponse", Namespace = "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes", IsNullable = false)]
    public class CheckInteroperabilityResponseType
    {
        public DateTime SystemDateAndTime { get; set; }

        public decimal Result { get; set; }
    }
}
