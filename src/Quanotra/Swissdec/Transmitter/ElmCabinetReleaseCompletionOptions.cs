/*
 * Reads the release verb's arguments, gathering every r or rcv occurrence into a list of case
 * receiver specifications in the order given. CreateCommand opens the cabinet by reference id and
 * passes these options and the cabinet's entity id to the release-completion command.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Release completion of ELM case receivers")]
  public class ElmCabinetReleaseCompletionOptions : ElmCabinetCommandOptions, IElmCabinetReleaseCompletionOptions
  {

    internal const string Verb = "release";


    public ElmCabinetReleaseCompletionOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base(parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.OptionSet
        .Add ("r|rcv=", "Case receiver specifications\nExemple: --rcv=active\\1:avs", v => this.caseReceiverSpecs.Add (v));

      this.AddStatusPathOption();

      this.AddFullStatusOption();

      // Parsing fills caseReceiverSpecs through the -r callback; positional arguments land in
      // Arguments, which the command does not read.
      this.Parse(args);
    }


    /// <summary>
    /// Returns the backing list itself, which is empty when no receiver option was given.
    /// </summary>
    public IEnumerable<string> CaseReceiverSpecs => this.caseReceiverSpecs;


    public override string CommandVerb{
      get { return ElmCabinetReleaseCompletionOptions.Verb; }
    }

    public override ICommand CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetReleaseCompletionCommand (this, cabinet.EntityId);
    }


    private readonly List<string> caseReceiverSpecs = new List<string> ();
  }
}
