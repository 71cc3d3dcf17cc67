/*
 * Holds the options shared by the per-service interoperability check commands. A derived class
 * supplies the starting Configuration, and the constructor derives Version from it, zeroes Delay
 * and records the culture's decimal separator. It then registers options in order: the derived PIV
 * and version hooks, then dsep, op2 and delay, then the status path. Parsing runs only after all
 * options exist, and CreateCommand hands the filled-in object to EngineCheckInteropCommand.
 */
using Alririo;
using Alririo.CommandLine;
using Alririo.Threading;
using Mono.Options;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quanotra.Swissdec.Transmitter
{
    public abstract class EngineCheckInteropOptions :
        StatusCommandOptions,
        IEngineCheckInteropOptions
    {
        protected abstract void AddPivConfigOption();

        protected abstract void AddPivVersionOption();

        public EngineCheckInteropOptions
        (
            Configuration configuration,
            ICommandOptions parentOptions,
            IEnumerable<string> args
        )
            : base(parentOptions, args)
        {
            // The option registrations run inside the culture-editing lambda so the dsep callback
            // can capture the cultureInfo it receives.
            using (System.Threading.Thread.CurrentThread.EditCurrentCulture(cultureInfo =>
            {
                this.Configuration = configuration;
                this.Version = configuration.CurrentVersion();
                this.Delay = TimeSpan.Zero;

                this.DecimalSeparator = cultureInfo.NumberFormat.NumberDecimalSeparator;

                this.AddPivConfigOption();
                this.AddPivVersionOption();
                this.AddCommonOptions(cultureInfo);
                this.AddStatusPathOption();
            }))
            {
                // Parse runs last and inside the using scope, so every option above exists and any
                // changes the dsep callback makes to cultureInfo are still in place while values
                // are read.
                this.Arguments = this.Parse(args);
            }
        }

        public Configuration Configuration { get; protected set; }

        public decimal Version { get; protected set; }

        /// <summary>
        /// Null unless -o/--op2 appears.
        /// </summary>
        public decimal? Operand2 { get; private set; }

        public string DecimalSeparator { get; private set; }

        public TimeSpan Delay { get; private set; }

        public override string CommandVerb => Verb;

        internal const string Verb = "check";

        public override ICommand CreateCommand()
        {
            return new EngineCheckInteropCommand(this, Application.Current.Engine.EntityId);
        }

        private void AddCommonOptions(CultureInfo cultureInfo)
        {
            this.OptionSet.Add("dsep=", "Number Decimal separator (" + this.DecimalSeparator + ")", (string v) =>
            {
                this.DecimalSeparator = v;

                cultureInfo.NumberFormat.NumberDecimalSeparator = v;
                cultureInfo.NumberFormat.CurrencyDecimalSeparator = v;
            });

            this.OptionSet.Add("o|op2=", "Operand 2 (1" + this.DecimalSeparator + "00)", (decimal v) =>
            {
                this.Operand2 = v;
            });

            // Minutes: -d 1.5 gives a delay of 90 seconds.
            this.OptionSet.Add("d|delay=", "Local time delay (0 [mn])", (double v) =>
            {
                this.Delay = TimeSpan.FromMinutes(v);
            });
        }
    }
}
