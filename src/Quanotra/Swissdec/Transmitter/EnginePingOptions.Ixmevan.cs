/*
 * Ping options for the IXMEVAN service, whose -p/--piv option accepts a CfgIxmevan value in place
 * of the starting configuration.
 */
using Alririo.CommandLine;
using Mono.Options;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// IXMEVAN ping starting from the IXMEVAN configuration.
    /// </summary>
    [Description("Ping IXMEVAN service")]
    public class EnginePingIxmevanOptions : EnginePingOptions
    {
        public EnginePingIxmevanOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(Configuration.Ixmevan, parentOptions, args)
        {
        }

        /// <summary>
        /// Runs from the base constructor before the common options; Version stays derived from
        /// Configuration.Ixmevan unless -v/--ver is given.
        /// </summary>
        protected override void AddPivConfigOption()
        {
            this.OptionSet.Add("p|piv=", "PIV server (debugnext, debug, debugpatch)", (CfgIxmevan v) => { this.Configuration = v; });
        }
    }
}
