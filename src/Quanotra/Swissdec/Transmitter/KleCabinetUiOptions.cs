/*
 * Reads the ui verb's arguments for a KLE cabinet: the cabinet reference id and an optional
 * transmitter port. CreateCommand opens that KLE cabinet by reference id and hands its entity id
 * to the UI command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Alririo;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Start KLE UI")]
  public class KleCabinetUiOptions : CabinetCommandOptions, IKleCabinetUiOptions
  {

    internal const string Verb = "ui";


    public KleCabinetUiOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base(parentOptions, args)
    {
      this.AddCabinetReferenceIdOption();

      this.OptionSet
        .Add ("port=", "Transmitter port", (v => {
          // Int32.Parse throws on a port that is not a number. TransmitterUri stays null unless
          // this option is given.
          this.TransmitterUri = Settings.TransmitterUri.WithPort (Int32.Parse (v));
        }));

      this.Arguments = this.Parse(args);
    }

    public Uri TransmitterUri { get; private set; } = null!;


    public override string CommandVerb{
      get { return KleCabinetUiOptions.Verb; }
    }

    public override ICommand CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenKleCabinet (this.CabinetReferenceId);
      return new KleCabinetUiCommand (this, cabinet.EntityId);
    }
  }
}
