/*
 * Reads the status verb's arguments, allowing at most one positional path and storing it in
 * StatusPath. CreateCommand opens the cabinet named by the reference id and gives these options
 * and the cabinet's entity id to the status command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Generate ELM cabinet status")]
  public class ElmCabinetGetStatusOptions : ElmCabinetCommandOptions, IElmCabinetGetStatusOptions
  {

    internal const string Verb = "status";


    public ElmCabinetGetStatusOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base (parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.AddStatusCountOption();
      this.AddFullStatusOption();

      this.Arguments = this.Parse(args);
      if (this.Arguments.Count() > 1)
      {
        throw new CommandLineException(this, "Too many arguments");
      }

      // With no argument, SingleOrDefault gives null, so StatusPath becomes an empty string. The
      // count check above keeps SingleOrDefault from throwing when two or more arguments are
      // given.
      this.StatusPath = this.Arguments.SingleOrDefault () ?? String.Empty;
    }


    public override string CommandVerb{
      get { return ElmCabinetGetStatusOptions.Verb; }
    }

    public override ICommand? CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetGetStatusCommand (this, cabinet.EntityId);
    }


    protected override IEnumerable<string> ArgumentPrototypes
    {
      get
      {
        yield return "[OUT-STATUS-FILE]";
      }
    }
  }
}
