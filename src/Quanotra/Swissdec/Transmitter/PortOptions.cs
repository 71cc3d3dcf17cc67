/*
 * Options for the port command: it registers no options of its own, hands its parent options and
 * arguments to the base, and is selected by the verb port.
 */
using Alririo.CommandLine;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Display swissdec transmitter server port")]
    public class PortOptions :
        CommandOptions
    {
        public PortOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
        }

        public override string CommandVerb => Verb;

        internal const string Verb = "port";
    }
}
