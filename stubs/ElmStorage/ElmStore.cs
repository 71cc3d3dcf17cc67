// Stand-in for the ELM storage library (Elm.Storage.Files, Quanotra.Swissdec.Storage), outside code
// that is not to be had: a small working replacement with only what the transmitter calls. An ELM
// cabinet is a folder; each case is a sub-folder active/<n> (stowed/<n> once done) holding the
// declaration file as given and case.json with the case's settings and its receivers' states.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quanotra.Swissdec.Transmitter;

namespace Elm.Storage.Files
{
    /// <summary>
    /// Where a case receiver stands: Created -> Declared -> ResultAvailable ->
    /// CompletionReleaseStarted -> CompletionReleaseCompleted -> ResultIntegrated; Paused or Failed
    /// when its result did not come before the polling timeout.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ElmReceiverState
    {
        Created,
        Declared,
        ResultAvailable,
        CompletionReleaseStarted,
        CompletionReleaseCompleted,
        ResultIntegrated,
        Paused,
        Failed,
    }

    public class ElmCaseReceiver
    {
        public string Name { get; set; }

        public ElmReceiverState State { get; set; }

        /// <summary>
        /// The result file's name in the case folder, once the result is there.
        /// </summary>
        public string ResultFile { get; set; }

        [JsonIgnore]
        public bool IsDone => this.State == ElmReceiverState.ResultIntegrated || this.State == ElmReceiverState.Failed;
    }

    public class ElmCase
    {
        public Guid Id { get; set; } = Guid.NewGuid();

        public Configuration Configuration { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public PollingStrategyKind PollingStrategy { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public PollingRateKind PollingRate { get; set; }

        [JsonIgnore]
        public CaseSettings Settings
        {
            get => new CaseSettings(this.Configuration, this.PollingStrategy, this.PollingRate);
            set => (this.Configuration, this.PollingStrategy, this.PollingRate) = (value.Configuration, value.PollingStrategy, value.PollingRate);
        }

        public bool Test { get; set; }

        /// <summary>
        /// The job key of the case this one substitutes; empty when asked for without a case.
        /// </summary>
        public string Substitutes { get; set; }

        /// <summary>
        /// The declaration file's name in the case folder.
        /// </summary>
        public string Declaration { get; set; }

        /// <summary>
        /// The distributor's key of the declared case.
        /// </summary>
        public string JobKey { get; set; }

        public List<ElmCaseReceiver> Receivers { get; set; } = new List<ElmCaseReceiver>();

        /// <summary>
        /// The case folder relative to the cabinet, e.g. active/1.
        /// </summary>
        [JsonIgnore]
        public string Path { get; set; }

        [JsonIgnore]
        public DirectoryInfo Folder { get; set; }

        public ElmCaseReceiver Receiver(string name) => this.Receivers.SingleOrDefault(r => r.Name == name)
            ?? throw new InvalidOperationException($"Case '{this.Path}' has no receiver '{name}'");

        public override string ToString() => $"{this.Path} {this.Id}";
    }

    /// <summary>
    /// A case receiver specification, e.g. active\1:avs (either slash); without ":receiver" it names
    /// every receiver of the case.
    /// </summary>
    public class CaseReceiverSpec
    {
        public CaseReceiverSpec(string spec)
        {
            var parts = spec.Split(':', 2);
            this.CasePath = string.Join("/", parts[0].Split('\\', '/').Where(s => s.Length > 0));
            this.Receiver = parts.Length > 1 ? parts[1] : null;
        }

        public string CasePath { get; }

        public string Receiver { get; }
    }

    /// <summary>
    /// The cases of a cabinet folder.
    /// </summary>
    public class ElmStore
    {
        public const string Active = "active";
        public const string Stowed = "stowed";
        public const string CaseFile = "case.json";

        public ElmStore(DirectoryInfo folder)
        {
            this.Folder = folder;
        }

        public DirectoryInfo Folder { get; }

        public IEnumerable<ElmCase> ActiveCases() => Cases(this.Folder, Active);

        public IEnumerable<ElmCase> StowedCases() => Cases(this.Folder, Stowed);

        /// <summary>
        /// Null when there is no such case folder.
        /// </summary>
        public ElmCase Load(string path) => Load(this.Folder, path);

        public ElmCase Find(Guid id) => this.ActiveCases().Concat(this.StowedCases()).SingleOrDefault(c => c.Id == id)
            ?? throw new InvalidOperationException($"No case {id} in {this.Folder.FullName}");

        public void Save(ElmCase elmCase)
        {
            File.WriteAllText(Path.Combine(elmCase.Folder.FullName, CaseFile), JsonConvert.SerializeObject(elmCase, Formatting.Indented));
        }

        /// <summary>
        /// A new case folder active/n with a copy of the declaration file.
        /// </summary>
        public ElmCase Create(FileInfo declaration, ElmCase elmCase)
        {
            elmCase.Path = $"{Active}/{this.NextNumber()}";
            elmCase.Folder = Directory.CreateDirectory(Path.Combine(this.Folder.FullName, elmCase.Path));
            elmCase.Declaration = declaration.Name;
            declaration.CopyTo(Path.Combine(elmCase.Folder.FullName, declaration.Name));
            this.Save(elmCase);
            return elmCase;
        }

        public void Delete(ElmCase elmCase) => elmCase.Folder.Delete(true);

        /// <summary>
        /// Moves the case folder from active/n to stowed/n.
        /// </summary>
        public void Stow(ElmCase elmCase)
        {
            var path = Path.Combine(this.Folder.FullName, Stowed, elmCase.Folder.Name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            elmCase.Folder.MoveTo(path);
            elmCase.Path = $"{Stowed}/{elmCase.Folder.Name}";
        }

        /// <summary>
        /// The cases under active/ (or stowed/) of a cabinet folder, by number.
        /// </summary>
        public static IEnumerable<ElmCase> Cases(DirectoryInfo folder, string kind = Active)
        {
            var root = new DirectoryInfo(Path.Combine(folder.FullName, kind));
            return root.Exists
                ? root.GetDirectories().OrderBy(d => int.TryParse(d.Name, out var n) ? n : int.MaxValue).Select(d => Load(folder, $"{kind}/{d.Name}")).Where(c => c != null).ToList()
                : Enumerable.Empty<ElmCase>();
        }

        private static ElmCase Load(DirectoryInfo folder, string path)
        {
            var file = new FileInfo(Path.Combine(folder.FullName, path, CaseFile));
            if (!file.Exists)
                return null;
            var elmCase = JsonConvert.DeserializeObject<ElmCase>(File.ReadAllText(file.FullName));
            elmCase.Path = path;
            elmCase.Folder = file.Directory;
            return elmCase;
        }

        private int NextNumber() => this.ActiveCases().Concat(this.StowedCases())
            .Select(c => int.TryParse(c.Folder.Name, out var n) ? n : 0)
            .DefaultIfEmpty(0).Max() + 1;
    }
}
