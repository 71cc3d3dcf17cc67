/*
 * Applies four spec lists from the options to the targeted cabinet through Update: three set a
 * receiver state, the fourth resumes paused polling, and FinishElm then ends the command.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Records the consumer's notifications for the receivers given, and resumes paused polling.
  /// </summary>
  public class ElmCabinetNotifyCommand : Command
  {
    public ElmCabinetNotifyCommand(IElmCabinetNotifyOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      var options = (ElmCabinetNotifyOptions)this.Options;
      // The lists are applied strictly in the order of these lines: release started, release
      // completed, result integrated, then resumed polling.
      cabinet.Update(this, options.CompletionStartedSpecs, (elmCase, receiver) => cabinet.SetState(this, elmCase, receiver, Elm.Storage.Files.ElmReceiverState.CompletionReleaseStarted));
      cabinet.Update(this, options.CompletionCompletedSpecs, (elmCase, receiver) => cabinet.SetState(this, elmCase, receiver, Elm.Storage.Files.ElmReceiverState.CompletionReleaseCompleted));
      cabinet.Update(this, options.ResultIntegratedSpecs, (elmCase, receiver) => cabinet.SetState(this, elmCase, receiver, Elm.Storage.Files.ElmReceiverState.ResultIntegrated));
      cabinet.Update(this, options.ResumePollingSpecs, (elmCase, receiver) => cabinet.Resume(this, elmCase, receiver));
      this.FinishElm(cabinet, options);
    }
  }
}
