/*
 * Builds and reads the ELM service's Ping and CheckInteroperability bodies for the PivEndpoint
 * base, with every element in the one Sd namespace: two overrides create request elements, two
 * pull values out of response bodies.
 */
using System;
using System.Xml.Linq;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The ELM service: no ELM schema is at hand, so its messages are written with XLinq in the
  /// SalaryDeclarationServiceTypes namespace.
  /// </summary>
  public class ElmPivEndpoint : PivEndpoint
  {
    private static readonly XNamespace Sd = "http://www.swissdec.ch/schema/sd/20130514/SalaryDeclarationServiceTypes";

    public ElmPivEndpoint(Configuration configuration) : base(configuration)
    {
    }

    protected override XElement CreatePing() => new XElement(Sd + "Ping");

    /// <summary>
    /// The non-nullable cast throws if SystemDateAndTime is missing from the response body.
    /// </summary>
    protected override DateTimeOffset ReadPingResponse(XElement body) => (DateTimeOffset)body.Element(Sd + "SystemDateAndTime");

    /// <summary>
    /// XElement writes the time and the decimals in culture-invariant XML Schema form, so 3.00 goes
    /// out as 3.00 whatever the current culture.
    /// </summary>
    protected override XElement CreateCheckInteroperability(DateTimeOffset now, decimal operand1, decimal operand2) =>
      new XElement(Sd + "CheckInteroperability",
        new XElement(Sd + "SystemDateAndTime", now),
        new XElement(Sd + "Operand1", operand1),
        new XElement(Sd + "Operand2", operand2));

    protected override (decimal Result, DateTimeOffset ServerTime) ReadCheckInteroperabilityResponse(XElement body) =>
      ((decimal)body.Element(Sd + "Result"), (DateTimeOffset)body.Element(Sd + "SystemDateAndTime"));
  }
}
