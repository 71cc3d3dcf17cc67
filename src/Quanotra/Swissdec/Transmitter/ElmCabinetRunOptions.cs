/*
 * Reads the run verb's arguments: the cabinet reference id plus the status and wait options.
 * CreateCommand opens the cabinet and hands these options and its entity id to
 * ElmCabinetCompleteCommand, so the run verb is served by that command type.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Run ELM cabinet cases")]
  public class ElmCabinetRunOptions : ElmCabinetCommandOptions, IElmCabinetRunOptions
  {

    internal const string Verb = "run";


    public ElmCabinetRunOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base(parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.AddStatusOptions ();
      this.AddWaitOption ();

      this.Arguments = this.Parse(args);
    }


    public override string CommandVerb{
      get { return ElmCabinetRunOptions.Verb; }
    }

    public override ICommand? CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetCompleteCommand (this, cabinet.EntityId);
    }
  }
}
