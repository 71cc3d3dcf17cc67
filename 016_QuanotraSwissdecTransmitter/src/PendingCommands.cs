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

  public class EnginePingCommand : PendingCommand { public EnginePingCommand(IEnginePingOptions options, Guid targetId) : base(options, targetId) { } }
  public class EngineCheckInteropCommand : PendingCommand { public EngineCheckInteropCommand(IEngineCheckInteropOptions options, Guid targetId) : base(options, targetId) { } }
  public class EngineConnectConsumerCommand : PendingCommand { public EngineConnectConsumerCommand(IEngineConnectConsumerOptions options, Guid targetId) : base(options, targetId) { } }
  public class KleCabinetUiCommand : PendingCommand { public KleCabinetUiCommand(IKleCabinetUiOptions options, Guid targetId) : base(options, targetId) { } }
  public class MibelioCommand : PendingCommand { public MibelioCommand(IKleOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetGetStatusCommand : PendingCommand { public ElmCabinetGetStatusCommand(IElmCabinetGetStatusOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetCompleteCommand : PendingCommand { public ElmCabinetCompleteCommand(IElmCabinetRunOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetCreateCaseCommand : PendingCommand { public ElmCabinetCreateCaseCommand(IElmCabinetCreateCaseOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetDeleteCaseCommand : PendingCommand { public ElmCabinetDeleteCaseCommand(IElmCabinetDeleteCaseOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetReleaseCompletionCommand : PendingCommand { public ElmCabinetReleaseCompletionCommand(IElmCabinetReleaseCompletionOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetNotifyCommand : PendingCommand { public ElmCabinetNotifyCommand(IElmCabinetNotifyOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetStowCommand : PendingCommand { public ElmCabinetStowCommand(IElmCabinetStowOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetMergeCommand : PendingCommand { public ElmCabinetMergeCommand(IElmCabinetMergeOptions options, Guid targetId) : base(options, targetId) { } }
  public class ElmCabinetLogCommand : PendingCommand { public ElmCabinetLogCommand(IElmCabinetLogOptions options, Guid targetId) : base(options, targetId) { } }
}
