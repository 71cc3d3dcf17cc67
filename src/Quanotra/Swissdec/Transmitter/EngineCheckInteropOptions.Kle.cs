/*
 * Sets up the KLE interoperability check, starting from Configuration.Kle, with a -p/--piv option
 * that can replace it.
 */
using Alririo.CommandLine;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Check KLE service interoperability")]
    public class EngineCheckKleInteropOptions : EngineCheckInteropOptions
    {
        public EngineCheckKleInteropOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(Configuration.Kle, parentOptions, args)
        {
        }

        protected override void AddPivConfigOption()
        {
            this.OptionSet.Add("p|piv=", "PIV server (debugnext, debug, debugpatch)", (CfgKle v) => { this.Configuration = v; });
        }

        /// <summary>
        /// Registers nothing, so no version switch exists and Version stays as the base constructor
        /// derived it from Configuration.Kle.
        /// </summary>
        protected override void AddPivVersionOption()
        {
        }
    }
}
