using System;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Moves the cases whose receivers are all done from active/ to stowed/.
  /// </summary>
  public class ElmCabinetStowCommand : Command
  {
    public ElmCabinetStowCommand(IElmCabinetStowOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      var options = (ElmCabinetStowOptions)this.Options;
      cabinet.StowCases(this);
      this.FinishElm(cabinet, options);
    }
  }
}
