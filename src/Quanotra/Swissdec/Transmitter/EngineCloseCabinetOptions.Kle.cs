/*
 * Options for closing a KLE cabinet, built on ElmCabinetCommandOptions like the ELM close command;
 * only the command that CreateCommand builds, EngineCloseKleCabinetCommand, differs.
 */
using Alririo.CommandLine;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Close KLE cabinet")]
    public class EngineCloseKleCabinetOptions :
        ElmCabinetCommandOptions,
        IEngineCloseCabinetOptions
    {
        public EngineCloseKleCabinetOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
            this.AddCabinetReferenceIdOption();

            this.Arguments = this.Parse(args);
        }

        public override string CommandVerb => Verb;

        /// <summary>
        /// This class is the one KleRootCommandOptions maps to the close verb.
        /// </summary>
        internal const string Verb = "close";

        public override ICommand CreateCommand()
        {
            var engine = Application.Current.Engine;

            return new EngineCloseKleCabinetCommand(this, engine.EntityId);
        }
    }
}
