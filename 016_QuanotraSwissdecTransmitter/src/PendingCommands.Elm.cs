using System;

namespace Quanotra.Swissdec.Transmitter
{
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
