/*
 * Supplies the base converter with two static callbacks: one maps a KLE message's root element
 * name to the generated type for that message, the other builds the namespace prefixes for
 * serialized XML. A shared instance is exposed through the static Instance field.
 */
using System;
using System.Xml.Serialization;
using Alririo.Xml;
using Kle.Xsd.V1;

namespace Mibelio.Data {

  /// <summary>
  /// KLE Serializer für XML Nachrichten
  /// </summary>
  public class KleXmlConverter : AnonymousXmlConverter {
    /// <summary>
    /// Instanz des Converters
    /// </summary>
    public static KleXmlConverter Instance = new KleXmlConverter();

    /// <summary>
    /// Konstruiert den Converter
    /// </summary>
    public KleXmlConverter() : base(GetType, CreateNamespaces, false) { }

    /// <summary>
    /// Builds a new set on each call. The common schema namespace gets the empty prefix, so it is
    /// the default namespace, and the three incident declaration namespaces get the prefixes id,
    /// idc and idst.
    /// </summary>
    static XmlSerializerNamespaces CreateNamespaces() {
      var retval = new XmlSerializerNamespaces();
      retval.Add(string.Empty, "http://www.swissdec.ch/schema/common/20180901/Common");
      retval.Add("id", "http://www.swissdec.ch/schema/id/20180901/IncidentDeclaration");
      retval.Add("idc", "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationContainer");
      retval.Add("idst", "http://www.swissdec.ch/schema/id/20180901/IncidentDeclarationServiceTypes");
      return retval;
    }

    /// <summary>
    /// Matching is exact and case-sensitive, so "ping" is not matched, and any unlisted root name
    /// throws NotImplementedException carrying that name.
    /// </summary>
    static Type GetType(string rootElementName) {
      switch (rootElementName) {
        case "Ping":
          return typeof(PingType);
        case "PingResponse":
          return typeof(PingResponseType);
        case "CheckInteroperability":
          return typeof(CheckInteroperabilityType);
        case "CheckInteroperabilityResponse":
          return typeof(CheckInteroperabilityResponseType);
        case "DeclareIncident":
          return typeof(DeclareIncidentRequestType);
        case "DeclareIncidentResponse":
          return typeof(DeclareIncidentResponseType);
        case "SynchronizeIncident":
          return typeof(SynchronizeIncidentRequestType);
        case "SynchronizeIncidentResponse":
          return typeof(SynchronizeIncidentResponseType);
        case "IncidentDeclarationFault":
          return typeof(IncidentDeclarationFaultType);
        default:
          throw new NotImplementedException(rootElementName);
      }
    }
  }
}
