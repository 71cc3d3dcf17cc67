/*
 * Collects the notify verb's notification specifications into four lists, one per option. Each
 * option may repeat, and every occurrence is appended in command-line order. CreateCommand opens
 * the cabinet by its reference id and hands these options and the cabinet's entity id to the
 * notify command.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Send client notifications to ELM case receivers")]
  public class ElmCabinetNotifyOptions : ElmCabinetCommandOptions, IElmCabinetNotifyOptions
  {

    internal const string Verb = "notify";


    /// <summary>
    /// Each getter returns its backing list directly, so it shows whatever parsing appended. A list
    /// is empty when its option never appeared.
    /// </summary>
    public IEnumerable<string> ResultIntegratedSpecs => this.resultIntegratedSpecs;
    public IEnumerable<string> CompletionStartedSpecs => this.completionStartedSpecs;
    public IEnumerable<string> CompletionCompletedSpecs => this.completionCompletedSpecs;
    public IEnumerable<string> ResumePollingSpecs => this.resumePollingSpecs;


    public ElmCabinetNotifyOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base(parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.AddStatusPathOption();

      this.AddFullStatusOption();

      // Each prototype has a single name and takes a value, marked by the trailing =. Each
      // callback appends only to its own list, so the four kinds never mix.
      this.OptionSet
        .Add ("ri=", "Result integrated specifications\nExemple: --ri=active\\1:avs", v => this.resultIntegratedSpecs.Add (v))
        .Add ("crs=", "Completion release started   specifications\nExemple: --crs=active\\1:avs", v => this.completionStartedSpecs.Add (v))
        .Add ("crc=", "Completion release completed specifications\nExemple: --crc=active\\1:avs", v => this.completionCompletedSpecs.Add (v))
        .Add ("rsm=", "Resume polling\nExemple: --rsm=active\\1:avs", v => this.resumePollingSpecs.Add (v));

      // The return value is ignored; Parse itself keeps the positional arguments in Arguments.
      this.Parse(args);
    }


    public override string CommandVerb{
      get { return ElmCabinetNotifyOptions.Verb; }
    }

    public override ICommand CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetNotifyCommand (this, cabinet.EntityId);
    }


    private readonly List<string> resultIntegratedSpecs = new List<string> ();
    private readonly List<string> completionStartedSpecs = new List<string> ();
    private readonly List<string> completionCompletedSpecs = new List<string> ();
    private readonly List<string> resumePollingSpecs = new List<string> ();
  }
}
