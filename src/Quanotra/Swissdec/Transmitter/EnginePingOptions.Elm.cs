/*
 * Ping options for the ELM service. The base starts from Configuration.Elm, and the -p/--piv
 * option below can replace it with a parsed CfgElm value.
 */
using Alririo.CommandLine;
using Mono.Options;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Ping ELM service")]
    public class EnginePingElmOptions : EnginePingOptions
    {
        public EnginePingElmOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(Configuration.Elm, parentOptions, args)
        {
        }

        /// <summary>
        /// Called from the base constructor before Parse.
        /// </summary>
        protected override void AddPivConfigOption()
        {
            this.OptionSet.Add("p|piv=", "PIV server (debug, release, showcase, debugnext, debugpatch, distributorstable, distributornext)", (CfgElm v) => { this.Configuration = v; });
        }
    }
}
