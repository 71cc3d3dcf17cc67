/*
 * Root of the kle verb. It maps each subcommand verb to the options type that handles it: the KLE
 * ping, check, open and close options, KleCabinetUiOptions, and every name from
 * MibelioService.GetSubcommands, each of which maps to KleOptions.
 */
using Alririo.CommandLine;
using Quanotra.Swissdec.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Execute KLE subcommands")]
    public class KleRootCommandOptions : RootCommandOptions
    {
        /// <summary>
        /// Skip(1) drops the first argument before the base constructor sees the rest.
        /// </summary>
        public KleRootCommandOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args.Skip(1))
        {
            foreach (var subCommand in MibelioService.GetSubcommands())
            {
                // The field initializer has already run, so this adds to the five fixed entries;
                // Dictionary.Add throws ArgumentException if a name repeats one of them or an
                // earlier name.
                this.SubcommandOptionsTypes.Add(subCommand, typeof(KleOptions));
            }
        }

        public override string CommandVerb => Verb;

        internal const string Verb = "kle";

        readonly Dictionary<string, Type> subcommandOptionsTypes = new Dictionary<string, Type>()
            {
                { EnginePingKleOptions.Verb, typeof(EnginePingKleOptions) },
                { EngineCheckKleInteropOptions.Verb, typeof(EngineCheckKleInteropOptions) },
                { EngineOpenKleCabinetOptions.Verb, typeof(EngineOpenKleCabinetOptions) },
                { EngineCloseKleCabinetOptions.Verb, typeof(EngineCloseKleCabinetOptions) },
                { KleCabinetUiOptions.Verb, typeof(KleCabinetUiOptions) },
            };

        protected override Dictionary<string, Type> SubcommandOptionsTypes => this.subcommandOptionsTypes;
    }
}
