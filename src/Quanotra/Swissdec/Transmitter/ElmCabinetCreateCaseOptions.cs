/*
 * Turns the create verb's arguments into settings for a new ELM case. The constructor registers
 * the options, parses the arguments, and then builds CaseSettings from locals that the callbacks
 * filled in. CreateCommand opens the cabinet by its reference id and hands these options and the
 * cabinet's entity id to the create command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Create ELM case")]
  public class ElmCabinetCreateCaseOptions : ElmCabinetCommandOptions, IElmCabinetCreateCaseOptions
  {

    internal const string Verb = "create";


    public ElmCabinetCreateCaseOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base (parentOptions, args)
    {
      // These defaults hold until Parse runs the callbacks below. The configuration starts at
      // DebugNext, and both polling kinds stay null when their options are absent.
      var configuration = Configuration.DebugNext;
      PollingStrategyKind? pollingStrategyKind = null;
      PollingRateKind? pollingRateKind = null;
      this.AddCabinetReferenceIdOption();

      this.OptionSet
        .Add<CfgElm> ("f|cfg=", "Case configuration (debug, release, eiv, eivPlain, showcase, debugnext, debugpatch, distributorstable, distributornext)", v => configuration = v);

      this.OptionSet
        .Add ("r|rcv=", "Receiver specifications", v => this.receiverSpecs.Add (v));

      // An occurrence with no value hands the callback null, which is stored as an empty string. A
      // null property therefore means the option never appeared.
      this.OptionSet
        .Add ("c|csub:", "Case to substitute (AVS mutations)",             v => this.CaseToSubstituteSpec = v ?? String.Empty);

      this.OptionSet
        .Add ("t|test", "Test case", v => this.TestCase = v != null);

      // The PSK value is cast by its number: p, Pause and PauseOnTimeout all give 1. This yields
      // the PollingStrategyKind member with value 1, so the two enums must keep matching numbers,
      // with 0 for None.
      this.OptionSet
        .Add<PSK> ("p|poll=", "Polling strategy (p[ause], e[rror]) on timeout", v => pollingStrategyKind = (PollingStrategyKind) v);

      this.OptionSet
        .Add<PRK> ("k|rate=", "Polling rate (s[tandard], f[ast])", v => pollingRateKind = (PollingRateKind) v);

      this.AddStatusOptions ();
      this.AddRunOption ();
      this.AddWaitOption ();

      this.Arguments = this.Parse(args);

      // This must follow Parse, because the callbacks fill the locals only while parsing; built
      // earlier, it would always get the defaults.
      this.CaseSettings = new CaseSettings (configuration, pollingStrategyKind, pollingRateKind);
    }

    public IEnumerable<string> ReceiverSpecs => this.receiverSpecs;

    public string? CaseToSubstituteSpec { get; private set; }
    public CaseSettings CaseSettings { get; private set; }
    public bool? TestCase { get; private set; }


    public override string CommandVerb{
      get { return ElmCabinetCreateCaseOptions.Verb; }
    }

    public override ICommand? CreateCommand()
    {
      var cabinet = Application.Current.Engine.OpenElmCabinet (this.CabinetReferenceId);
      return new ElmCabinetCreateCaseCommand (this, cabinet.EntityId);
    }


    protected override IEnumerable<string> ArgumentPrototypes
    {
      get
      {
        yield return "IN-DECLARATION-FILE";
      }
    }


    private enum PRK
    {
      None = 0,
      Fast = 1,
      Standard = 2,
      F = Fast,
      S = Standard,
    }

    private enum PSK
    {
      None = 0,
      PauseOnTimeout = 1,
      ErrorOnTimeout = 2,
      P = PauseOnTimeout,
      E = ErrorOnTimeout,
      Pause = PauseOnTimeout,
      Error = ErrorOnTimeout,
    }


    private readonly List<string> receiverSpecs = new List<string> ();
  }
}
