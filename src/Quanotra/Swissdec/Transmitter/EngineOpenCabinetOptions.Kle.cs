/*
 * Options for opening a KLE cabinet, starting from Configuration.Kle and turning the parsed
 * -p/--piv choice into DefaultCaseSettings after Parse. Unlike the ELM open options, it lets
 * --kind pick the consumer kind and registers no status path, completion, result integration, run
 * or wait options.
 */
using Alririo;
using Alririo.CommandLine;
using Mono.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive.Concurrency;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Open KLE cabinet")]
    public class EngineOpenKleCabinetOptions :
        CabinetCommandOptions,
        IEngineOpenCabinetOptions
    {
        public EngineOpenKleCabinetOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
            var configuration = Configuration.Kle;

            this.AddCabinetReferenceIdOption();

            // ToEnum converts the text; without --kind the property keeps Salaires from its
            // initializer.
            this.OptionSet.Add("kind=", "Consumer kind (Salaires, Lanralin)", v => { this.ConsumerKind = v.ToEnum<ConsumerKind>(); }, hidden: false);
            this.OptionSet.Add("port=", "Consumer port", (v) => { this.ConsumerUri = Settings.ConsumerUri.WithPort(int.Parse(v)); }, hidden: false);
            this.OptionSet.Add("p|piv=", "Default PIV configuration (debug, debugpatch, debugnext)", (CfgKle v) => { configuration = v; });
            
            this.Arguments = this.Parse(args);

            // Built after Parse so a -p/--piv choice, held only in the local configuration, takes
            // effect.
            this.DefaultCaseSettings = new CaseSettings(configuration);
        }

        protected override IEnumerable<string> ArgumentPrototypes
        {
            get
            {
                yield return "CAB-FOLDER";
            }
        }

        public ConsumerKind ConsumerKind { get; private set; } = ConsumerKind.Salaires;

        public CaseSettings DefaultCaseSettings { get; }

        /// <summary>
        /// Null unless --port is given.
        /// </summary>
        public Uri ConsumerUri { get; private set; }

        /// <summary>
        /// Returns the same shared Rx task pool scheduler on each read.
        /// </summary>
        public IScheduler Scheduler => TaskPoolScheduler.Default;

        public override string CommandVerb => Verb;

        internal const string Verb = "open";

        public override ICommand CreateCommand()
        {
            var engine = Application.Current.Engine;

            return new EngineOpenKleCabinetCommand(this, engine.EntityId);
        }
    }
}
