using System.Collections.Generic;

namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// Options of a command that can write its status to a file.
    /// </summary>
    public abstract class StatusCommandOptions : CommandOptions
    {
        protected StatusCommandOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
        }

        /// <summary>
        /// Null unless given; empty means the default file.
        /// </summary>
        public string StatusPath { get; protected set; }

        protected void AddStatusPathOption()
        {
            this.OptionSet.Add("s|status=", "Status file path", v => this.StatusPath = v);
        }
    }

    /// <summary>
    /// Options of a command on an open cabinet, found by its reference.
    /// </summary>
    public abstract class CabinetCommandOptions : StatusCommandOptions
    {
        public const string DefaultCabinetReferenceId = "default";

        protected CabinetCommandOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
        }

        public string CabinetReferenceId { get; private set; } = DefaultCabinetReferenceId;

        protected void AddCabinetReferenceIdOption()
        {
            this.OptionSet.Add("cab=", "Cabinet reference (" + DefaultCabinetReferenceId + ")", v => this.CabinetReferenceId = v);
        }
    }

    /// <summary>
    /// Options of a command on an ELM cabinet: what its status holds, and whether the command runs
    /// the cases and waits for them.
    /// </summary>
    public abstract class ElmCabinetCommandOptions : CabinetCommandOptions
    {
        protected ElmCabinetCommandOptions(ICommandOptions parentOptions, IEnumerable<string> args)
            : base(parentOptions, args)
        {
        }

        public bool FullStatus { get; private set; }

        /// <summary>
        /// Null for every case.
        /// </summary>
        public int? StatusCount { get; private set; }

        public bool Run { get; private set; }

        public bool Wait { get; private set; }

        protected void AddFullStatusOption()
        {
            this.OptionSet.Add("full", "Full status", v => this.FullStatus = v != null);
        }

        protected void AddStatusCountOption()
        {
            this.OptionSet.Add("count=", "Number of cases in the status (all)", (int v) => this.StatusCount = v);
        }

        protected void AddStatusOptions()
        {
            this.AddStatusPathOption();
            this.AddFullStatusOption();
            this.AddStatusCountOption();
        }

        protected void AddRunOption()
        {
            this.OptionSet.Add("run", "Run the cases", v => this.Run = v != null);
        }

        protected void AddWaitOption()
        {
            this.OptionSet.Add("w|wait", "Wait until the cases are done", v => this.Wait = v != null);
        }
    }
}
