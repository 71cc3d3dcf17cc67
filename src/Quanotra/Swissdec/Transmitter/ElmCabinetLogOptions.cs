/*
 * Reads the log verb's arguments, of which only the cabinet reference id is defined. CreateCommand
 * opens that cabinet and gives its entity id, with these options, to the log command.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Print ELM cabinet summary")]
  public class ElmCabinetLogOptions : ElmCabinetCommandOptions, IElmCabinetLogOptions
  {

    internal const string Verb = "log";


    public ElmCabinetLogOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base (parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.Arguments = this.Parse(args);
    }


    public override string CommandVerb{
      get { return ElmCabinetLogOptions.Verb; }
    }

    public override ICommand? CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetLogCommand (this, cabinet.EntityId);
    }
  }
}
