/*
 * Holds the options shared by the per-service ping commands. The constructor first sets defaults:
 * Version from the starting configuration, one request, a one-second period and no delay. It then
 * registers the derived PIV option, the common options and the status path. It parses last, so
 * each option given on the command line overwrites its default.
 */
using Alririo;
using Alririo.CommandLine;
using Mono.Options;
using System;
using System.Collections.Generic;

namespace Quanotra.Swissdec.Transmitter
{
    public abstract class EnginePingOptions :
        StatusCommandOptions,
        IEnginePingOptions
    {
        /// <summary>
        /// Invoked from the base constructor, so the override runs before any derived constructor
        /// body.
        /// </summary>
        protected abstract void AddPivConfigOption();

        public EnginePingOptions
        (
            Configuration configuration,
            ICommandOptions parentOptions,
            IEnumerable<string> args
        )
            : base(parentOptions, args)
        {
            this.Configuration = configuration;
            this.Version = configuration.CurrentVersion();
            this.Count = 1;
            this.Period = TimeSpan.FromSeconds(1d);
            this.Delay = TimeSpan.Zero;

            this.AddPivConfigOption();
            this.AddCommonOptions();
            this.AddStatusPathOption();

            this.Arguments = this.Parse(args);
        }

        public Configuration Configuration { get; protected set; }

        public decimal Version { get; private set; }

        public int Count { get; private set; }

        public TimeSpan Period { get; private set; }

        public TimeSpan Delay { get; private set; }

        public override string CommandVerb => Verb;

        internal const string Verb = "ping";

        public override ICommand CreateCommand()
        {
            return new EnginePingCommand(this, Application.Current.Engine.EntityId);
        }

        private void AddCommonOptions()
        {
            // The value is read as an int and stored in the decimal Version, so -v 4 stores 4;
            // this option cannot express a fractional version.
            this.OptionSet.Add("v|ver=", "PIV protocol (4, 3)", (int v) =>
            {
                this.Version = v;
            });

            this.OptionSet.Add("n|count=", "Number of requests to send", (int v) =>
            {
                this.Count = v;
            });

            // Seconds: -t 0.5 waits 500 milliseconds between requests.
            this.OptionSet.Add("t|period=", "Time between requests (1 [sc])", (double v) =>
            {
                this.Period = TimeSpan.FromSeconds(v);
            });

            // Minutes, as in the check options: -d 2 gives 120 seconds.
            this.OptionSet.Add("d|delay=", "Local time delay (0 [mn])", (double v) =>
            {
                this.Delay = TimeSpan.FromMinutes(v);
            });
        }
    }
}
