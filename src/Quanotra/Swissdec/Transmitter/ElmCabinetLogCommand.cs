/*
 * Logs the targeted cabinet's Summary as one log event, then raises completion on it; no options
 * are read.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Prints one line per case and receiver.
  /// </summary>
  public class ElmCabinetLogCommand : Command
  {
    public ElmCabinetLogCommand(IElmCabinetLogOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      this.RaiseLogEvent(cabinet, cabinet.Summary());
      this.RaiseCompleted(cabinet);
    }
  }
}
