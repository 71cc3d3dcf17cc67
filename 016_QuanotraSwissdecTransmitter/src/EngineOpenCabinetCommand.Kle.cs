using System;
using Mibelio.Messages;

namespace Quanotra.Swissdec.Transmitter
{
  public class EngineOpenKleCabinetCommand : Command
  {
    public EngineOpenKleCabinetCommand(IEngineOpenCabinetOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var engine = (Engine)target;
      var options = (EngineOpenKleCabinetOptions)this.Options;
      var cabinet = new KleCabinet(engine, options.CabinetReferenceId, CabinetFolder.Create(options), options);

      engine.Register(cabinet);
      this.RaiseLogEvent(target, $"KLE cabinet '{cabinet.ReferenceId}' opened: {cabinet.Folder.FullName}");
      this.ConnectConsumerOrComplete(target, cabinet, options, KleMessageAdapter.Default);
    }
  }
}
