using System;
using System.IO;
using System.Linq;
using Alririo.IO;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Opens (creating it when missing) the cabinet folder given as argument, resolved against the
  /// client's working directory, and registers the cabinet with the Engine.
  /// </summary>
  public class EngineOpenElmCabinetCommand : Command
  {
    public EngineOpenElmCabinetCommand(IEngineOpenElmCabinetOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var engine = (Engine)target;
      var options = (EngineOpenElmCabinetOptions)this.Options;
      var cabinet = new ElmCabinet(engine, options.CabinetReferenceId, CabinetFolder.Create(options), options);

      engine.Register(cabinet);
      this.RaiseLogEvent(target, $"ELM cabinet '{cabinet.ReferenceId}' opened: {cabinet.Folder.FullName}");
      this.ConnectConsumerOrComplete(target, cabinet, options, ConsumerLink.DefaultAdapter, () => this.FinishElm(cabinet, options));
    }
  }

  internal static class CabinetFolder
  {
    /// <summary>
    /// The CAB-FOLDER argument, resolved against the client's working directory and created.
    /// </summary>
    public static DirectoryInfo Create(ICommandOptions options)
    {
      var folder = options.Arguments.SingleOrDefault() ?? throw new CommandLineException(options, "CAB-FOLDER is missing");

      return Directory.CreateDirectory(PathEx.GetFullPath(folder, options.CurrentWorkingDirectory));
    }
  }
}
