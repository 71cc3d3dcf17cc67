/*
 * Opens a KLE cabinet in the CAB-FOLDER argument, attaches a MibelioService, registers the cabinet
 * with the Engine and connects its consumer or completes. The cabinet's current views then go to
 * the consumer, when one is linked.
 */
using Quanotra.Swissdec.Services;
using System;
using Mibelio.Messages;
using Quanotra.Swissdec.Consumer;
using System.Reactive.Linq;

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
      var settings = SwissdecSettings.Current;

      // The client certificate and its password come from the current settings, the server
      // certificate and service URI from the default case configuration.
      cabinet.Mibelio = new MibelioService(
        cabinet.Folder.FullName,
        options.DefaultCaseSettings.Configuration.Service.Uri,
        settings.LoadCertificate(settings.ClientCertificate, settings.ClientCertificatePassword),
        settings.LoadCertificate(options.DefaultCaseSettings.Configuration.Service.ServerCertificate));

      // Register throws for a reference id already open, so nothing is logged or sent for a
      // duplicate.
      engine.Register(cabinet);
      this.RaiseLogEvent(target, $"KLE cabinet '{cabinet.ReferenceId}' opened: {cabinet.Folder.FullName}");
      this.ConnectConsumerOrComplete(target, cabinet, options, KleMessageAdapter.Default);
      // The current views, then each one the data changes bring, go to the consumer.
      cabinet.Consumer?.Send(cabinet.Mibelio.Views.GetViews().Select(view => KleMessage.Create(options.ConsumerKind, view)));
    }
  }
}
