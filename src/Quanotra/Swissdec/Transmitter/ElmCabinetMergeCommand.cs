using System;
using System.IO;
using System.Linq;
using Alririo.IO;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Copies the cases of another cabinet folder into this one as new cases; with -d the source
  /// folder is deleted.
  /// </summary>
  public class ElmCabinetMergeCommand : Command
  {
    public ElmCabinetMergeCommand(IElmCabinetMergeOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      var options = (ElmCabinetMergeOptions)this.Options;
      var folder = options.Arguments.SingleOrDefault() ?? throw new CommandLineException(options, "SWISSDEC-FOLDER is missing");
      var source = new DirectoryInfo(PathEx.GetFullPath(folder, options.CurrentWorkingDirectory));

      cabinet.MergeCases(this, source);
      if (options.DeleteSource)
      {
        source.Delete(true);
        this.RaiseLogEvent(cabinet, $"{source.FullName} deleted");
      }
      this.FinishElm(cabinet, options);
    }
  }
}
