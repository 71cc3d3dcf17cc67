using System;
using Quanotra.Swissdec.Consumer;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Connects the Engine to the consumer at the given port, replacing an earlier link, and
  /// announces the transmitter, then hands the consumer its consumer info; completes with the
  /// consumer's Ack of it.
  /// </summary>
  public class EngineConnectConsumerCommand : Command
  {
    public EngineConnectConsumerCommand(IEngineConnectConsumerOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var engine = (Engine)target;
      var options = (IEngineConnectConsumerOptions)this.Options;
      var uri = options.ConsumerUri ?? throw new CommandLineException(options, "--port is missing");

      engine.Consumer?.Dispose();
      engine.Consumer = new ConsumerLink(uri, ConsumerLink.DefaultAdapter);
      var info = options.ConsumerInfo;
      this.ConnectConsumer(target, engine.Consumer, info.ConsumerKind, () => this.Disposable.Add(
        engine.Consumer.Request(KleMessage.Create(info.ConsumerKind, info)).Subscribe(_ => this.RaiseCompleted(target), e => this.RaiseError(target, e))));
    }
  }
}
