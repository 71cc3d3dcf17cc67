/*
 * Reads the delete verb's arguments: the cabinet reference id, the status and wait options, and
 * one positional CASE-GUID kept in Arguments. CreateCommand opens that cabinet and passes these
 * options, together with the cabinet's entity id, to the delete command.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Delete ELM case")]
  public class ElmCabinetDeleteCaseOptions : ElmCabinetCommandOptions, IElmCabinetDeleteCaseOptions
  {

    internal const string Verb = "delete";


    public ElmCabinetDeleteCaseOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base (parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.AddStatusOptions ();
      this.AddWaitOption ();

      this.Arguments = this.Parse(args);
    }


    public override string CommandVerb{
      get { return ElmCabinetDeleteCaseOptions.Verb; }
    }

    public override ICommand? CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetDeleteCaseCommand (this, cabinet.EntityId);
    }


    protected override IEnumerable<string> ArgumentPrototypes
    {
      get
      {
        yield return "CASE-GUID";
      }
    }
  }
}
