using System;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Runs the cabinet's cases: declares the new ones and polls for their results.
  /// </summary>
  public class ElmCabinetCompleteCommand : Command
  {
    public ElmCabinetCompleteCommand(IElmCabinetRunOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      var options = (ElmCabinetRunOptions)this.Options;
      this.FinishElm(cabinet, options, run: true);
    }
  }
}
