using System;
using Quanotra.Swissdec.Consumer;

namespace Quanotra.Swissdec.Transmitter
{
  public abstract partial class Command
  {
    /// <summary>
    /// Connects the link, announcing the transmitter's start to a consumer of that kind; the
    /// consumer's reply is logged and completes the command (or runs then), a failure (no consumer
    /// there) ends it with an error.
    /// </summary>
    protected void ConnectConsumer(ICommandTarget target, ConsumerLink link, ConsumerKind consumerKind, Action then = null)
    {
      var announcement = KleMessage.Create(consumerKind, ConsumerClientStarted.Default);

      this.Disposable.Add(link.Connect(announcement).Subscribe(
        reply =>
        {
          this.RaiseLogEvent(target, $"Consumer {link.Uri} answered: {reply}");
          (then ?? (() => this.RaiseCompleted(target)))();
        },
        e => this.RaiseError(target, e)));
    }

    /// <summary>
    /// With --port, links the opened cabinet to that consumer (announcing the cabinet's consumer
    /// kind) and completes (or runs then) on its reply; else completes (or runs then) at once.
    /// </summary>
    protected void ConnectConsumerOrComplete(ICommandTarget target, Cabinet cabinet, IEngineOpenCabinetOptions options, ConsumerMessageAdapter adapter, Action then = null)
    {
      if (options.ConsumerUri == null)
      {
        (then ?? (() => this.RaiseCompleted(target)))();
        return;
      }

      cabinet.Consumer = new ConsumerLink(options.ConsumerUri, adapter);
      this.ConnectConsumer(target, cabinet.Consumer, options.ConsumerKind, then);
    }
  }
}
