/*
 * Options for opening an ELM cabinet. The PIV configuration starts at Configuration.Elm in a local
 * that -p/--piv may overwrite, and DefaultCaseSettings is built from it only after parsing. The
 * port, completion and result integration options fill properties directly. The consumer kind is
 * fixed to Salaires, InstantiateCantonsOfTaxation always returns true, and Scheduler returns the
 * Rx task pool scheduler.
 */
using Alririo;
using Alririo.CommandLine;
using Quanotra.Swissdec.Services;
using Mono.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive.Concurrency;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Open ELM cabinet")]
    public class EngineOpenElmCabinetOptions :
        ElmCabinetCommandOptions,
        IEngineOpenElmCabinetOptions
    {
        public EngineOpenElmCabinetOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
            var configuration = Configuration.Elm;

            this.AddCabinetReferenceIdOption();

            this.OptionSet.Add("port=", "Consumer port", (v) => { this.ConsumerUri = Settings.ConsumerUri.WithPort(int.Parse(v)); }, hidden: false);
            // Writes the local, not a property, so the chosen configuration reaches only
            // DefaultCaseSettings.
            this.OptionSet.Add("p|piv=", "Default PIV configuration (debug, release, showcase, debugnext, debugpatch, distributorstable, distributornext)", (CfgElm v) => { configuration = v; });

            this.AddStatusPathOption();

            // Without --cr or --ri the properties keep their enum's default value.
            this.OptionSet.Add("cr=", "Completion release mode (manual, auto)", (CompletionKind v) => { this.CompletionKind = v; });
            this.OptionSet.Add("ri=", "Result integration mode (auto, manual)", (ResultIntegrationServiceKind v) => { this.ResultIntegrationServiceKind = v; });

            this.AddRunOption();
            this.AddWaitOption();

            this.Arguments = this.Parse(args);

            this.DefaultCaseSettings = new CaseSettings(configuration);
        }

        /// <summary>
        /// Declares one positional argument named CAB-FOLDER.
        /// </summary>
        protected override IEnumerable<string> ArgumentPrototypes
        {
            get
            {
                yield return "CAB-FOLDER";
            }
        }

        public ConsumerKind ConsumerKind { get; } = ConsumerKind.Salaires;

        public bool InstantiateCantonsOfTaxation => true;

        public CaseSettings DefaultCaseSettings { get; }

        public CompletionKind CompletionKind { get; private set; }

        public ResultIntegrationServiceKind ResultIntegrationServiceKind { get; private set; }

        /// <summary>
        /// Null unless --port is given.
        /// </summary>
        public Uri ConsumerUri { get; private set; }

        /// <summary>
        /// Returns the shared TaskPoolScheduler.Default instance on every read.
        /// </summary>
        public IScheduler Scheduler => TaskPoolScheduler.Default;

        public override string CommandVerb => Verb;

        internal const string Verb = "open";

        public override ICommand CreateCommand()
        {
            var engine = Application.Current.Engine;

            return new EngineOpenElmCabinetCommand(this, engine.EntityId);
        }
    }
}
