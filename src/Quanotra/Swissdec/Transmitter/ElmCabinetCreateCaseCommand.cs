using System;
using System.IO;
using System.Linq;
using Alririo.IO;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// A new case from the declaration file (resolved against the client's working directory) for
  /// the receivers given; run as its options say.
  /// </summary>
  public class ElmCabinetCreateCaseCommand : Command
  {
    public ElmCabinetCreateCaseCommand(IElmCabinetCreateCaseOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      var options = (ElmCabinetCreateCaseOptions)this.Options;
      var file = options.Arguments.SingleOrDefault() ?? throw new CommandLineException(options, "IN-DECLARATION-FILE is missing");

      cabinet.CreateCase(this, new FileInfo(PathEx.GetFullPath(file, options.CurrentWorkingDirectory)), options.ReceiverSpecs, options.CaseSettings, options.TestCase == true, options.CaseToSubstituteSpec);
      this.FinishElm(cabinet, options);
    }
  }
}
