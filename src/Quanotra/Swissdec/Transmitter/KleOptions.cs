/*
 * Provides generic options for a KLE subcommand whose verb is supplied by the caller rather than
 * fixed. It adds the cabinet reference id and a json switch and parses one positional
 * SUBCOMMAND-ARGS-FILE. CreateCommand opens the KLE cabinet and passes its entity id to
 * MibelioCommand.
 */
using System.Collections.Generic;

namespace Quanotra.Swissdec.Transmitter
{
  public class KleOptions : CabinetCommandOptions, IKleOptions
  {

    public KleOptions(string verb, ICommandOptions parentOptions, IEnumerable<string> args)
      : base(parentOptions, args)
    {
      this.verb = verb;
      this.AddCabinetReferenceIdOption();

      this.OptionSet
        .Add ("j|json", "Handles SUBCOMMAND-ARGS-FILE as the json content of the file", v => this.Json = v != null);

      this.Arguments = this.Parse(args);
    }

    /// <summary>
    /// Stays null when j is absent, so callers can tell an unset switch from false.
    /// </summary>
    public bool? Json { get; private set; } = null!;


    /// <summary>
    /// The base constructor reads the verb before this constructor sets it; the command line
    /// starts with it.
    /// </summary>
    public override string CommandVerb{
      get { return this.verb ?? System.Linq.Enumerable.First(this.CommandLine); }
    }

    public override ICommand CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenKleCabinet (this.CabinetReferenceId);
      return new MibelioCommand (this, cabinet.EntityId);
    }


    protected override IEnumerable<string> ArgumentPrototypes
    {
      get
      {
        yield return "SUBCOMMAND-ARGS-FILE?";
      }
    }


    private readonly string verb;
  }
}
