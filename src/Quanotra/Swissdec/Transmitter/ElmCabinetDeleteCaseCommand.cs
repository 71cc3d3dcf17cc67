/*
 * Deletes one case of the targeted ELM cabinet: the single argument is parsed as the case GUID,
 * the cabinet deletes that case, and FinishElm ends the command.
 */
using System;
using System.Linq;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Removes the case folder of the case GUID given.
  /// </summary>
  public class ElmCabinetDeleteCaseCommand : Command
  {
    public ElmCabinetDeleteCaseCommand(IElmCabinetDeleteCaseOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (ElmCabinet)target;
      var options = (ElmCabinetDeleteCaseOptions)this.Options;
      var id = options.Arguments.SingleOrDefault() ?? throw new CommandLineException(options, "CASE-GUID is missing");

      // A malformed GUID argument makes Guid.Parse throw a FormatException.
      cabinet.DeleteCase(this, Guid.Parse(id));
      this.FinishElm(cabinet, options);
    }
  }
}
