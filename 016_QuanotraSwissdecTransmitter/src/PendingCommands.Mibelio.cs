using System;

namespace Quanotra.Swissdec.Transmitter
{
  public class MibelioCommand : PendingCommand { public MibelioCommand(IKleOptions options, Guid targetId) : base(options, targetId) { } }
}
