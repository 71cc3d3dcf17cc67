/*
 * Closes the KLE cabinet with the options' reference id through the Engine, which removes and
 * disposes it or throws if it is not open, then logs its id and folder and completes.
 */
using System;

namespace Quanotra.Swissdec.Transmitter
{
  public class EngineCloseKleCabinetCommand : Command
  {
    public EngineCloseKleCabinetCommand(IEngineCloseCabinetOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = ((Engine)target).CloseKleCabinet(((CabinetCommandOptions)this.Options).CabinetReferenceId);

      this.RaiseLogEvent(target, $"KLE cabinet '{cabinet.ReferenceId}' closed: {cabinet.Folder.FullName}");
      this.RaiseCompleted(target);
    }
  }
}
