using System;

namespace Quanotra.Swissdec.Transmitter
{
  public class EngineConnectConsumerCommand : PendingCommand { public EngineConnectConsumerCommand(IEngineConnectConsumerOptions options, Guid targetId) : base(options, targetId) { } }
  public class KleCabinetUiCommand : PendingCommand { public KleCabinetUiCommand(IKleCabinetUiOptions options, Guid targetId) : base(options, targetId) { } }
}
