using System;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Writes the cabinet status as JSON, by default in the cabinet folder.
  /// </summary>
  public class ElmCabinetGetStatusCommand : Command
  {
    public ElmCabinetGetStatusCommand(IElmCabinetGetStatusOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      var options = (ElmCabinetGetStatusOptions)this.Options;
      this.WriteElmStatus(cabinet, options);
      this.RaiseCompleted(cabinet);
    }
  }
}
