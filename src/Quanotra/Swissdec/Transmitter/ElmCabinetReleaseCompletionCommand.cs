/*
 * Releases completion for the case-receiver specs in the options: the targeted cabinet's Update is
 * handed a callback that calls Release for a case and receiver, then FinishElm ends the command.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Sends the completion release of the receivers given to the distributor.
  /// </summary>
  public class ElmCabinetReleaseCompletionCommand : Command
  {
    public ElmCabinetReleaseCompletionCommand(IElmCabinetReleaseCompletionOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      var options = (ElmCabinetReleaseCompletionOptions)this.Options;
      cabinet.Update(this, options.CaseReceiverSpecs, (elmCase, receiver) => cabinet.Release(this, elmCase, receiver));
      this.FinishElm(cabinet, options);
    }
  }
}
