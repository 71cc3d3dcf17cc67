using System;
using System.Linq;
using System.Reactive.Linq;
using Alririo.Net;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Pings the configuration's PIV service count times, period apart, with the local clock shifted
  /// by delay, and logs each reply as a connection state (online with latency, time mismatch, or
  /// offline with its error); completes after the last one.
  /// </summary>
  public class EnginePingCommand : Command
  {
    public EnginePingCommand(IEnginePingOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var options = (EnginePingOptions)this.Options;
      this.RaiseConfigurationInfoEvents(target, options.Configuration, options.Version);

      var channel = EndpointChannelFactory.Default.CreateChannel(PivEndpoint.Create(options.Configuration));
      this.Disposable.Add(channel);
      var timeService = new TimeService(options.Delay);

      // Each ping starts a period after the previous one ended; the states are logged as they
      // come, off the dispatch thread.
      var pings = Enumerable.Range(0, options.Count)
        .Select(i => Observable.Defer(() => channel.Ping(timeService)).DelaySubscription(i == 0 ? TimeSpan.Zero : options.Period))
        .Concat()
        .Do(op => this.RaiseLogConnectionState(target, op.ToConnectionState()));

      this.Disposable.Add(this.ToEvents(pings, this.CreateCommandCompletedEvents).Subscribe(events => this.RaiseEvent(target, events)));
    }
  }
}
