using System;
using System.Globalization;
using System.Reactive.Linq;
using Alririo.Net;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Sends the configuration's PIV service CheckInteroperability with op2 (and the fixed
  /// Operand1) and the local time shifted by delay, and logs the product the service computed,
  /// written with the decimal separator of dsep, and both clocks.
  /// </summary>
  public class EngineCheckInteropCommand : Command
  {
    public const decimal Operand1 = 3.00m;

    public EngineCheckInteropCommand(IEngineCheckInteropOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var options = (EngineCheckInteropOptions)this.Options;
      this.RaiseConfigurationInfoEvents(target, options.Configuration, options.Version);

      var endpoint = PivEndpoint.Create(options.Configuration);
      var channel = EndpointChannelFactory.Default.CreateChannel(endpoint);
      this.Disposable.Add(channel);
      var operand2 = options.Operand2 ?? 1.00m;
      var format = new NumberFormatInfo { NumberDecimalSeparator = options.DecimalSeparator };

      var check = endpoint.CheckInteroperability(channel, new TimeService(options.Delay), Operand1, operand2)
        .Do(x => this.RaiseLogEvent(target, $"CheckInteroperability: {Operand1.ToString(format)} x {operand2.ToString(format)} = {x.Result.ToString(format)}, {x.Time}"));

      this.Disposable.Add(this.ToEvents(check, this.CreateCommandCompletedEvents).Subscribe(events => this.RaiseEvent(target, events)));
    }
  }
}
