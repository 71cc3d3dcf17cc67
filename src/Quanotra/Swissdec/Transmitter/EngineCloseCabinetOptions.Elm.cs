/*
 * Options for closing an ELM cabinet. The constructor registers the cabinet reference option and
 * parses the arguments, and CreateCommand builds EngineCloseElmCabinetCommand with the current
 * engine's EntityId.
 */
using Alririo.CommandLine;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Close ELM cabinet")]
    public class EngineCloseElmCabinetOptions :
        ElmCabinetCommandOptions,
        IEngineCloseCabinetOptions
    {
        public EngineCloseElmCabinetOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
            // Registered before Parse, since an option added later would not be recognised in
            // args.
            this.AddCabinetReferenceIdOption();

            this.Arguments = this.Parse(args);
        }

        public override string CommandVerb => Verb;

        internal const string Verb = "close";

        public override ICommand CreateCommand()
        {
            var engine = Application.Current.Engine;

            return new EngineCloseElmCabinetCommand(this, engine.EntityId);
        }
    }
}
