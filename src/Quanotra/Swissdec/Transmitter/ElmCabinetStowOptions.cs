/*
 * Reads the stow verb's arguments: the cabinet reference id, a status path and the full-status
 * switch. CreateCommand opens that cabinet and gives these options, with its entity id, to the
 * stow command.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Stow ELM cabinet cases")]
  public class ElmCabinetStowOptions : ElmCabinetCommandOptions, IElmCabinetStowOptions
  {

    internal const string Verb = "stow";


    public ElmCabinetStowOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base(parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.AddStatusPathOption();

      this.AddFullStatusOption();

      this.Parse(args);
    }


    public override string CommandVerb{
      get { return ElmCabinetStowOptions.Verb; }
    }

    public override ICommand CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetStowCommand (this, cabinet.EntityId);
    }
  }
}
