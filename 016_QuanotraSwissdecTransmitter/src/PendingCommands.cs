using System;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Commands whose jobs are not written yet: each raises an error event saying so.
  /// </summary>
  public abstract class PendingCommand : Command
  {
    protected PendingCommand(ICommandOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      throw new NotSupportedException($"'{this.Name.Trim()}' is not available yet");
    }
  }
}
