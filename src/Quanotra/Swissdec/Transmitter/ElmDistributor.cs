using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Alririo.Diagnostics;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The ELM operations of the distributor at a configuration's ELM service address, as plain
  /// SOAP 1.1: the operation is the body's element (and the SOAPAction), its answer the body's
  /// "...Response" element; a soap:Fault is thrown with its faultstring.
  /// </summary>
  public class ElmDistributor
  {
    public static readonly XNamespace Ns = "urn:quanotra:swissdec:elm-distributor";

    public ElmDistributor(Configuration configuration)
    {
      this.uri = configuration.Service.Uri;
    }

    /// <summary>
    /// Sends the declaration for the receivers; returns the distributor's job key.
    /// </summary>
    public string DeclareSalary(XElement declaration, IEnumerable<string> receivers, bool test, string substitutes)
    {
      var response = this.Call("DeclareSalary",
        new XElement(Ns + "Test", test),
        substitutes == null ? null : new XElement(Ns + "Substitutes", substitutes),
        receivers.Select(r => new XElement(Ns + "Receiver", r)),
        new XElement(Ns + "Declaration", declaration));
      return (string)response.Element(Ns + "JobKey");
    }

    /// <summary>
    /// Per receiver name its state at the distributor (Processing, ResultAvailable, CompletionReleased).
    /// </summary>
    public Dictionary<string, string> GetStatus(string jobKey)
    {
      return this.Call("GetStatus", new XElement(Ns + "JobKey", jobKey))
        .Elements(Ns + "Receiver")
        .ToDictionary(r => (string)r.Attribute("name"), r => r.Value);
    }

    public XElement GetResult(string jobKey, string receiver)
    {
      return this.Call("GetResult", new XElement(Ns + "JobKey", jobKey), new XElement(Ns + "Receiver", receiver))
        .Element(Ns + "Result").Elements().Single();
    }

    public string ReleaseCompletion(string jobKey, string receiver)
    {
      return (string)this.Call("ReleaseCompletion", new XElement(Ns + "JobKey", jobKey), new XElement(Ns + "Receiver", receiver))
        .Element(Ns + "State");
    }

    private XElement Call(string operation, params object[] content)
    {
      TraceMT.WriteLine($"#### ElmDistributor.{operation} -> {this.uri}");

      var request = new HttpRequestMessage(HttpMethod.Post, this.uri)
      {
        Content = new StringContent(PivEndpoint.ToEnvelope(new XElement(Ns + operation, content)), Encoding.UTF8, "text/xml"),
      };
      request.Headers.Add("SOAPAction", operation);
      using var response = Client.Send(request);
      var body = PivEndpoint.FromEnvelope(response.Content.ReadAsStringAsync().Result);
      if (body.Name == PivEndpoint.Soap + "Fault")
      {
        throw new InvalidOperationException($"{operation}: {(string)body.Element("faultstring")}");
      }
      return body;
    }

    private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

    private readonly Uri uri;
  }
}
