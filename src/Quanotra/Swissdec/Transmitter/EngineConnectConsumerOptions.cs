/*
 * Builds the ConsumerInfo for the connect command from command-line options. Defaults come from
 * ConsumerInfo.Default and are copied into locals; these both appear in each option's help text
 * and are overwritten by the option callbacks during Parse. Only after parsing is the final
 * ConsumerInfo constructed from the locals. The whole sequence runs with the thread's culture set
 * to invariant, and CreateCommand passes the result with the engine's EntityId to
 * EngineConnectConsumerCommand.
 */
using Alririo;
using Alririo.CommandLine;
using Alririo.Threading;
using Mono.Options;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Quanotra.Swissdec.Transmitter
{
    [Description("Connect consumer")]
    public class EngineConnectConsumerOptions :
        CommandOptions,
        IEngineConnectConsumerOptions
    {
        public EngineConnectConsumerOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
            // Captured by the option callbacks below; they hold each value until the ConsumerInfo
            // is built after parsing.
            string producer;
            ConsumerKind consumerKind;
            string name;
            string version;
            string certificate;
            decimal elmVersion;
            decimal kleVersion;
            decimal ixmevanVersion;

            // Under the invariant culture, decimal defaults render with a dot in the help text,
            // and int.Parse reads the port the same way whatever the machine culture.
            using (var _ = System.Threading.Thread.CurrentThread.SetInvariantCulture())
            {
                var consumerInfo = ConsumerInfo.Default;

                consumerKind = consumerInfo.ConsumerKind;
                producer = consumerInfo.Producer;
                name = consumerInfo.Name;
                version = consumerInfo.Version;
                certificate = consumerInfo.Certificate;
                elmVersion = consumerInfo.ElmVersion;
                kleVersion = consumerInfo.KleVersion;
                ixmevanVersion = consumerInfo.IxmevanVersion;

                this.OptionSet.Add("port=", "Consumer port", (v) =>
                {
                    // Replaces the port of Settings.ConsumerUri; a non-numeric value makes
                    // int.Parse throw a FormatException. Without --port, ConsumerUri stays null.
                    this.ConsumerUri = Settings.ConsumerUri.WithPort(int.Parse(v));
                }, hidden: false);

                this.OptionSet.Add("prod=", "Producer name (" + producer + ")", (v) =>
                {
                    producer = v;
                }, hidden: false);

                this.OptionSet.Add("kind=", $"Consumer kind ({consumerKind})", (v) =>
                {
                    consumerKind = v.ToEnum<ConsumerKind>();
                }, hidden: false);

                this.OptionSet.Add("name=", "Consumer name (" + name + ")", (v) =>
                {
                    name = v;
                }, hidden: false);

                this.OptionSet.Add("ver=", "Consumer version (" + version + ")", (v) =>
                {
                    version = v;
                }, hidden: false);

                this.OptionSet.Add("cert=", "Certificate (" + certificate + ")", (v) =>
                {
                    certificate = v;
                }, hidden: false);

                this.OptionSet.Add("velm=", $"ELM version ({elmVersion})", (decimal v) =>
                {
                    elmVersion = v;
                });

                this.OptionSet.Add("vkle=", $"KLE version ({kleVersion})", (decimal v) =>
                {
                    kleVersion = v;
                });

                // The vsua flag sets the IXMEVAN version.
                this.OptionSet.Add("vsua=", $"IXMEVAN version ({ixmevanVersion})", (decimal v) =>
                {
                    ixmevanVersion = v;
                });

                this.Arguments = this.Parse(args);

                // Built after Parse so it reflects every option given; options not given keep
                // their ConsumerInfo.Default values.
                this.ConsumerInfo = new ConsumerInfo(consumerKind, producer, name, version, certificate, elmVersion, kleVersion, ixmevanVersion);
            }
        }

        public ConsumerInfo ConsumerInfo { get; private set; }

        public Uri ConsumerUri { get; private set; }

        public override string CommandVerb => Verb;

        internal const string Verb = "connect";

        public override ICommand CreateCommand()
        {
            return new EngineConnectConsumerCommand(this, Application.Current.Engine.EntityId);
        }
    }
}
