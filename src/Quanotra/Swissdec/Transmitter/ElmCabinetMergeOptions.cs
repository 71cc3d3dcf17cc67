/*
 * Reads the merge verb's arguments, including one positional SWISSDEC-FOLDER and a switch for
 * deleting the merged folder. CreateCommand opens the cabinet by reference id and passes these
 * options, with the cabinet's entity id, to the merge command.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Merge ELM cabinets")]
  public class ElmCabinetMergeOptions : ElmCabinetCommandOptions, IElmCabinetMergeOptions
  {

    internal const string Verb = "merge";


    public ElmCabinetMergeOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base(parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.AddStatusPathOption ();

      this.AddFullStatusOption ();

      this.AddRunOption ();
      this.AddWaitOption ();

      // DeleteSource stays false unless the d option's callback runs with a non-null value.
      this.OptionSet
        .Add ("d|del", "Delete merged swissdec folder", v => this.DeleteSource = v != null);

      // Parse itself stores the positional arguments in Arguments, so its result is not kept again.
      this.Parse(args);
    }


    public bool DeleteSource { get; private set; }


    public override string CommandVerb{
      get { return ElmCabinetMergeOptions.Verb; }
    }

    public override ICommand? CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetMergeCommand (this, cabinet.EntityId);
    }


    protected override IEnumerable<string> ArgumentPrototypes
    {
      get
      {
        yield return "SWISSDEC-FOLDER";
      }
    }
  }
}
