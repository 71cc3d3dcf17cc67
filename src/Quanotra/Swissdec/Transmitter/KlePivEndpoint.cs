/*
 * Gives PivEndpoint the KLE message types. Each request body is an XmlSerializer rendering of a
 * Kle.Xsd.V1 object, and each reply body is read back into one. PivEndpoint wraps these bodies in
 * the SOAP envelope and unwraps them.
 */
using System;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The KLE service: its messages are the Kle.Xsd.V1 types.
  /// </summary>
  public class KlePivEndpoint : PivEndpoint
  {
    public KlePivEndpoint(Configuration configuration) : base(configuration)
    {
    }

    protected override XElement CreatePing() => Serialize(new Kle.Xsd.V1.PingType());

    protected override DateTimeOffset ReadPingResponse(XElement body) => Deserialize<Kle.Xsd.V1.PingResponseType>(body).SystemDateAndTime;

    /// <summary>
    /// The local time is sent as its LocalDateTime, so its offset is dropped from the request.
    /// </summary>
    protected override XElement CreateCheckInteroperability(DateTimeOffset now, decimal operand1, decimal operand2) =>
      Serialize(new Kle.Xsd.V1.CheckInteroperabilityType { SystemDateAndTime = now.LocalDateTime, Operand1 = operand1, Operand2 = operand2 });

    protected override (decimal Result, DateTimeOffset ServerTime) ReadCheckInteroperabilityResponse(XElement body)
    {
      var response = Deserialize<Kle.Xsd.V1.CheckInteroperabilityResponseType>(body);
      return (response.Result, response.SystemDateAndTime);
    }

    private static XElement Serialize<T>(T value)
    {
      var document = new XDocument();
      // The using block closes the writer, so the serialized element is in the document before
      // Root is read.
      using (var writer = document.CreateWriter())
      {
        new XmlSerializer(typeof(T)).Serialize(writer, value);
      }
      return document.Root;
    }

    private static T Deserialize<T>(XElement element) => (T)new XmlSerializer(typeof(T)).Deserialize(element.CreateReader());
  }
}
