/*
 * Ping options for the KLE service, starting from Configuration.Kle; -p/--piv can replace it with
 * a parsed CfgKle value.
 */
using Alririo.CommandLine;
using Mono.Options;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Ping KLE service")]
    public class EnginePingKleOptions : EnginePingOptions
    {
        public EnginePingKleOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(Configuration.Kle, parentOptions, args)
        {
        }

        /// <summary>
        /// Called by the base constructor ahead of the shared options and Parse.
        /// </summary>
        protected override void AddPivConfigOption()
        {
            this.OptionSet.Add("p|piv=", "PIV server (debugnext, debug, debugpatch)", (CfgKle v) => { this.Configuration = v; });
        }
    }
}
