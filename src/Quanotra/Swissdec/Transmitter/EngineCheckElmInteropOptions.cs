/*
 * Sets up the ELM interop check. It passes DebugNext to the base as the starting configuration and
 * overrides two option-registering methods, so that p takes a CfgElm value and v takes an integer
 * protocol version.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
  [Description("Check ELM service interoperability")]
  public class EngineCheckElmInteropOptions : EngineCheckInteropOptions
  {
    public EngineCheckElmInteropOptions(ICommandOptions parentOptions, IEnumerable<string> args)
      : base (Configuration.DebugNext, parentOptions, args)
    {
    }


    protected override void AddPivConfigOption()
    {
      base.OptionSet
        .Add<CfgElm> ("p|piv=", "PIV server (debug, release, showcase, debugnext, debugpatch, distributorstable, distributornext)", v => this.Configuration = v);
    }

    protected override void AddPivVersionOption()
    {
      base.OptionSet
        .Add<int> ("v|ver=",    "PIV protocol (4, 3)", v => this.Version = v);
    }
  }
}
