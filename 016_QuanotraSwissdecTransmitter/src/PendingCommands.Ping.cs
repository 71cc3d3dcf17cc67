using System;

namespace Quanotra.Swissdec.Transmitter
{
  public class EnginePingCommand : PendingCommand { public EnginePingCommand(IEnginePingOptions options, Guid targetId) : base(options, targetId) { } }
  public class EngineCheckInteropCommand : PendingCommand { public EngineCheckInteropCommand(IEngineCheckInteropOptions options, Guid targetId) : base(options, targetId) { } }
}
