using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Xml;
using System.Xml.Linq;
using Alririo.Net;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// A Swissdec PIV service endpoint (the address of a configuration) speaking SOAP 1.1: builds the
  /// Ping and CheckInteroperability requests and reads their replies; a SOAP fault is the
  /// service's (business) error, so the service counts as reached.
  /// </summary>
  public abstract class PivEndpoint : IEndpoint
  {
    internal static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

    public static PivEndpoint Create(Configuration configuration)
    {
      switch (configuration.Kind)
      {
        case "Elm": return new ElmPivEndpoint(configuration);
        case "Kle": return new KlePivEndpoint(configuration);
        default: throw new NotSupportedException($"No PIV endpoint for {configuration}");
      }
    }

    protected PivEndpoint(Configuration configuration)
    {
      this.Url = configuration.Service.Uri.ToString();
    }

    public string Url { get; }

    public Func<Exception, Exception> ToBusinessError => e => e is HttpEndpointException h && TryReadFault(h.Content) is string fault ? new PivFaultException(fault, e) : e;

    public Func<Exception, bool> IsBusinessError => e => e is PivFaultException;

    public IPingOp CreatePingOp(ITimeService timeService) => new PivPingOp(this, timeService);

    /// <summary>
    /// Sends CheckInteroperability with the local time and the operands, and gives the result the
    /// service computed with the local and the server time.
    /// </summary>
    public IObservable<(decimal Result, DualTime Time)> CheckInteroperability(IEndpointChannel channel, ITimeService timeService, decimal operand1, decimal operand2)
    {
      var now = timeService.Now;
      return channel.Upload(() => new Request(ToEnvelope(this.CreateCheckInteroperability(now, operand1, operand2))), false)
        .Select(r =>
        {
          var (result, serverTime) = this.ReadCheckInteroperabilityResponse(FromEnvelope(r.Data));
          return (result, new DualTime(now, serverTime));
        })
        .Catch((Exception e) => Observable.Throw<(decimal, DualTime)>(this.ToBusinessError(e)));
    }

    public override string ToString() => this.Url;

    protected abstract XElement CreatePing();

    protected abstract DateTimeOffset ReadPingResponse(XElement body);

    protected abstract XElement CreateCheckInteroperability(DateTimeOffset now, decimal operand1, decimal operand2);

    protected abstract (decimal Result, DateTimeOffset ServerTime) ReadCheckInteroperabilityResponse(XElement body);

    internal static string ToEnvelope(XElement body) => new XElement(Soap + "Envelope", new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting);

    internal static XElement FromEnvelope(string data) => XDocument.Parse(data).Root.Element(Soap + "Body").Elements().First();

    private static string TryReadFault(string data)
    {
      try
      {
        var body = FromEnvelope(data);
        return body.Name == Soap + "Fault" ? $"{(string)body.Element("faultcode")}: {(string)body.Element("faultstring")}" : null;
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// One ping: the local (send) time is taken when the op is made, just before its request;
    /// the reply gives the server time.
    /// </summary>
    private class PivPingOp : PingOp
    {
      private readonly PivEndpoint endpoint;
      private readonly DateTimeOffset localTime;
      private readonly DateTimeOffset serverTime;

      public PivPingOp(PivEndpoint endpoint, ITimeService timeService)
        : this(endpoint, timeService, timeService.Now, default, null, null, null)
      {
      }

      private PivPingOp(PivEndpoint endpoint, ITimeService timeService, DateTimeOffset localTime, DateTimeOffset serverTime, Exception error, DateTimeOffset? completionTime, bool? isOnline)
        : base(timeService, error, completionTime, isOnline)
      {
        this.endpoint = endpoint;
        this.localTime = localTime;
        this.serverTime = serverTime;
      }

      public override IRequest CreateRequest() => new Request(ToEnvelope(this.endpoint.CreatePing()));

      protected override DualTime DualTime => new DualTime(this.localTime, this.serverTime);

      protected override IPingOp With(IResponse response, DateTimeOffset completionTime)
      {
        try
        {
          return new PivPingOp(this.endpoint, this.TimeService, this.localTime, this.endpoint.ReadPingResponse(FromEnvelope(response.Data)), null, completionTime, true);
        }
        catch (Exception e)
        {
          // A reply that is not a PingResponse: the server was reached but did not answer well.
          return this.With(e, completionTime, true);
        }
      }

      protected override IPingOp With(Exception error, DateTimeOffset completionTime, bool isOnline) =>
        new PivPingOp(this.endpoint, this.TimeService, this.localTime, this.serverTime, error, completionTime, isOnline);
    }
  }
}
