/*
 * Sets up the IXMEVAN interoperability check. The base constructor starts from
 * Configuration.Ixmevan, and the -p/--piv option lets a parsed CfgIxmevan value replace it before
 * the check command is created.
 */
using Alririo.CommandLine;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// IXMEVAN variant: starts from the IXMEVAN configuration and adds no PIV version option.
    /// </summary>
    [Description("Check IXMEVAN service interoperability")]
    public class EngineCheckIxmevanInteropOptions : EngineCheckInteropOptions
    {
        public EngineCheckIxmevanInteropOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(Configuration.Ixmevan, parentOptions, args)
        {
        }

        protected override void AddPivConfigOption()
        {
            this.OptionSet.Add("p|piv=", "PIV server (debugnext, debug, debugpatch)", (CfgIxmevan v) => { this.Configuration = v; });
        }

        /// <summary>
        /// Version therefore keeps the value the base constructor computed from the starting
        /// configuration.
        /// </summary>
        protected override void AddPivVersionOption()
        {
        }
    }
}
