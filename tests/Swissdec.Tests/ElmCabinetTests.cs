/*
 * Runs each ELM cabinet verb as a command line against one shared ElmServer. That server is a
 * running program whose settings point ELM at a PivStandInProcess distributor. Every test opens a
 * cabinet under its own name, so its cases live in a folder of their own and tests on the shared
 * server do not see each other's cases. A case is named by folder and number, such as active/1,
 * plus a 36-character GUID. It is reached by a spec "folder\number" or "folder/number", optionally
 * followed by ":receiver". A second fixture, NeverFinishing, serves results that never arrive, to
 * reach the pause and error outcomes of a polling timeout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Quanotra.Swissdec.Transmitter;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// The ELM cabinet verbs as a user runs them, against the distributor of the PIV stand-in;
    /// each test on a cabinet and folder of its own in the server the class shares.
    /// </summary>
    public class ElmCabinetTests : IClassFixture<ElmServer>
    {
        /// <summary>
        /// xUnit builds this fixture once for the whole class and disposes it after the last test,
        /// so the server and distributor are shared.
        /// </summary>
        private readonly ElmServer server;

        public ElmCabinetTests(ElmServer server) => this.server = server;

        [Fact]
        public void CreateCopiesTheDeclarationIntoANewCaseOfItsReceivers()
        {
            // Open has to run first in every test. The other verbs name the cabinet with --cab,
            // and a cabinet that is not open is an error.
            server.Open("create");

            // -r repeats, once per receiver, and each receiver gets its own state in the case.
            var (exit, output) = server.Run("create", "create", "decl.xml", "-r", "avs", "-r", "uvg");

            Assert.Equal(0, exit);
            // The first case in a fresh folder is active/1, and the receivers are listed in the
            // order given.
            Assert.Matches("Case active/1 [0-9a-f-]{36} created: avs, uvg", output);
            Assert.True(File.Exists(server.PathIn("create", "active", "1", "decl.xml")));
            // Two receivers give two "State": "Created" entries in case.json.
            Assert.Equal(2, Regex.Matches(File.ReadAllText(server.PathIn("create", "active", "1", "case.json")), "\"State\": \"Created\"").Count);
        }

        [Fact]
        public void RunGivesEachReceiverItsResultComputedFromTheDeclaration()
        {
            server.Open("run");
            server.Run("run", "create", "decl.xml", "-r", "avs", "-r", "uvg");
            // The second create becomes active/2, and -t marks it as a test, which shows up as
            // <Test>true</Test> in its result.
            server.Run("run", "create", "decl2.xml", "-r", "tax", "-t");

            // --wait keeps the command running until the receivers have results. The distributor
            // gives them after 2 status calls, polled every 0.1 s.
            var (exit, output) = server.Run("run", "run", "--wait");

            Assert.Equal(0, exit);
            Assert.Contains("active/1:uvg ResultAvailable", output);
            Assert.Contains("swissdec elm run -- Completed.", output);
            var avs = File.ReadAllText(server.PathIn("run", "active", "1", "avs.result.xml"));
            var tax = File.ReadAllText(server.PathIn("run", "active", "2", "tax.result.xml"));
            Assert.Contains("<Root>SalaryDeclaration</Root>", avs);
            // decl.xml holds SalaryDeclaration, Company and Name, which is where the count of 3
            // comes from.
            Assert.Contains("<ElementCount>3</ElementCount>", avs);
            Assert.Contains("<Test>true</Test>", tax);
            // Different declarations must give different digests, so a result that ignored its
            // input would fail here.
            Assert.NotEqual(Regex.Match(avs, "<Digest>(.+)</Digest>").Value, Regex.Match(tax, "<Digest>(.+)</Digest>").Value);
        }

        [Fact]
        public void StatusWritesTheStatesAndWithFullTheResultPaths()
        {
            server.Open("status");
            // -w waits for the result, so status finds ResultAvailable.
            server.Run("status", "create", "decl.xml", "-r", "avs", "-w");

            // --full adds each result file's path to the states.
            var (exit, _) = server.Run("status", "status", "out.json", "--full");

            Assert.Equal(0, exit);
            var status = File.ReadAllText(Path.Combine(server.Swissdec.WorkingDirectory, "out.json"));
            Assert.Single(Regex.Matches(status, "\"State\": \"ResultAvailable\""));
            Assert.Contains(server.PathIn("status", "active", "1", "avs.result.xml"), status);

            // A folder of the client's gets the file named after the verb.
            Assert.Equal(0, server.Run("status", "status", "DIR-status").ExitCode);
            // DIR-status is the cabinet's own folder, so the file lands at DIR-status/status.json.
            Assert.True(File.Exists(server.PathIn("status", "status.json")));
        }

        [Fact]
        public void LogPrintsOneLinePerCaseAndReceiver()
        {
            server.Open("log");
            server.Run("log", "create", "decl.xml", "-r", "uvg", "-w");

            var (_, log) = server.Run("log", "log");

            // (?m) makes ^ match at each line start. Each line is case, GUID, receiver, state and
            // result file name.
            Assert.Matches(@"(?m)^active/1 [0-9a-f-]{36} uvg: ResultAvailable uvg\.result\.xml", log);
        }

        [Fact]
        public void DeleteRemovesTheCaseOfThatGuid()
        {
            server.Open("delete");
            var (_, created) = server.Run("delete", "create", "decl.xml", "-r", "avs");

            // The GUID is taken from create's output, since delete finds the case by GUID.
            var (exit, _) = server.Run("delete", "delete", Regex.Match(created, "active/1 ([0-9a-f-]{36})").Groups[1].Value);

            Assert.Equal(0, exit);
            Assert.False(Directory.Exists(server.PathIn("delete", "active", "1")));
        }

        [Fact]
        public void ReleaseCompletesTheCompletionReleaseOfAManualCabinet()
        {
            // With both kinds manual the cabinet does not release by itself, so the receivers wait
            // at ResultAvailable for release.
            server.Open("release", "--cr", "manual", "--ri", "manual");
            server.Run("release", "create", "decl.xml", "-r", "avs", "-r", "uvg", "-w");

            // A spec without a receiver names every receiver of the case.
            var (_, release) = server.Run("release", "release", "-r", @"active\1");

            Assert.Contains("active/1:avs CompletionReleaseCompleted", release);
            Assert.Contains("active/1:uvg CompletionReleaseCompleted", release);
        }

        [Fact]
        public void NotifyResultIntegratedMovesTheReceiverOn()
        {
            server.Open("notify", "--cr", "manual", "--ri", "manual");
            server.Run("notify", "create", "decl.xml", "-r", "uvg", "-w");

            // The option takes its value after "=", here the receiver spec.
            var (_, notify) = server.Run("notify", "notify", "--ri=active/1:uvg");

            Assert.Contains("active/1:uvg ResultIntegrated", notify);
        }

        [Fact]
        public void StowMovesTheFinishedCaseToStowed()
        {
            // With both kinds auto the cabinet releases and integrates by itself, so the case is
            // finished when stow runs.
            server.Open("stow", "--cr", "auto", "--ri", "auto");
            server.Run("stow", "create", "decl.xml", "-r", "avs", "-w");

            var (_, stow) = server.Run("stow", "stow");

            Assert.Contains("Case stowed/1 ", stow);
            // The result file moves with the case from active/1 to stowed/1.
            Assert.True(File.Exists(server.PathIn("stow", "stowed", "1", "avs.result.xml")));
        }

        [Fact]
        public void ASpecNamingNoCaseIsAnError()
        {
            server.Open("nocase");

            // A fresh cabinet has no case 9, so the spec fails before any receiver is looked at.
            var (exit, output) = server.Run("nocase", "release", "-r", @"active\9:avs");

            Assert.Equal(255, exit);
            Assert.Contains("No case 'active/9' in ELM cabinet 'nocase'", output);
        }

        [Fact]
        public void MergeImportsAnotherFoldersCasesAndRunsThemInTheServerAfterReleasingTheClient()
        {
            server.Open("other");
            server.Run("other", "create", "decl.xml", "-r", "avs");
            // The source cabinet is closed before being merged. It holds one case that was never
            // run.
            server.Run("other", "close");
            server.Open("merge", "--cr", "auto", "--ri", "auto");

            // -d removes the source folder, as the assertion on DIR-other shows. --run leaves the
            // polling to the server.
            var (exit, merge) = server.Run("merge", "merge", "DIR-other", "-d", "--run");
            var log = "";
            // merge returns before the server is done, so log is polled up to 50 times 200 ms
            // apart (about 10 s). The loop stops as soon as ResultIntegrated shows.
            for (var i = 0; i < 50 && !log.Contains("ResultIntegrated"); i++, Thread.Sleep(200))
                log = server.Run("merge", "log").Output;

            Assert.Equal(0, exit);
            Assert.Contains("Polling goes on in the server", merge);
            Assert.False(Directory.Exists(server.PathIn("other")));
            Assert.Matches(@"(?m)^active/1 [0-9a-f-]{36} avs: ResultIntegrated avs\.result\.xml", log);
        }

        [Fact]
        public void ACabinetOpenedWithAPortSendsEachResultToTheConsumer()
        {
            var port = StandIn.FreePort().ToString();
            using var consumer = new StandIn("Consumer", port);
            consumer.WaitFor("listening");

            // Opening with --port makes the cabinet connect to the consumer, which answers with an
            // Ack.
            var (exit, open) = server.Open("consumer", "--port", port);
            server.Run("consumer", "create", "decl.xml", "-r", "avs", "--run", "--wait");

            Assert.Equal(0, exit);
            Assert.Contains("answered: KleMessage<Ack>(Ack)", open);
            var received = consumer.WaitFor("active/1:avs");
            // The payload is XML sent as a JSON string, so its attribute quotes appear escaped as
            // \" in the consumer's text. SourceId is the case and receiver spec, and TargetId is
            // Kle.
            Assert.Matches(@"ElmMessage[^""]*"",""SourceId"":""active/1:avs"",""TargetId"":""Kle"",""Payload"":""<ElmResult .*receiver=\\""avs\\"".*<Root>SalaryDeclaration</Root>", received);
        }
    }

    /// <summary>
    /// Polling against a distributor whose results never come: the timeout pauses or fails.
    /// </summary>
    public class ElmPollingTimeoutTests : IClassFixture<ElmServer.NeverFinishing>
    {
        /// <summary>
        /// Typed as the base class, because NeverFinishing only changes how soon results come.
        /// </summary>
        private readonly ElmServer server;

        public ElmPollingTimeoutTests(ElmServer.NeverFinishing server) => this.server = server;

        [Fact]
        public void APausedReceiverIsResumedByNotify()
        {
            server.Open("pause");

            // -p picks what a timeout does and -k fast picks the 1.5 s timeout. With results never
            // coming, -w ends at Paused with exit code 0.
            var (exit, pause) = server.Run("pause", "create", "decl.xml", "-r", "avs", "-p", "pause", "-k", "fast", "-w");
            // --rsm resumes the paused receiver, which goes back to Declared and polls again.
            var (_, resume) = server.Run("pause", "notify", @"--rsm=active\1:avs");

            Assert.Equal(0, exit);
            Assert.Contains("active/1:avs Paused", pause);
            Assert.Contains("active/1:avs Declared", resume);
        }

        [Fact]
        public void ErrorOnTimeoutFailsTheReceiverWithAnError()
        {
            server.Open("error");

            // With -p error the timeout fails the receiver and the command ends with 255 and the
            // timeout message.
            var (exit, error) = server.Run("error", "create", "decl.xml", "-r", "uvg", "-p", "error", "-k", "fast", "-w");

            Assert.Equal(255, exit);
            Assert.Contains("active/1:uvg Failed", error);
            Assert.Contains("TimeoutException: Polling timeout: active/1:uvg", error);
        }
    }

    /// <summary>
    /// One server of the program with its settings pointing ELM at a PIV stand-in whose results
    /// come after 2 status calls, polling every 0.1 s and timing out after 1.5 s (fast) or 10 s
    /// (standard); two declarations in its folder. Cabinet x lives in folder DIR-x.
    /// </summary>
    public class ElmServer : IDisposable
    {
        /// <summary>
        /// Owned by the fixture and disposed after the program.
        /// </summary>
        private readonly PivStandInProcess standIn;

        /// <summary>
        /// By default the distributor gives results after 2 status calls.
        /// </summary>
        public ElmServer() : this("--elm-results-after=2") { }

        private ElmServer(string resultsAfter)
        {
            standIn = new PivStandInProcess(resultsAfter);
            Swissdec = new SwissdecProcess();
            // Both polling rates poll every 0.1 s. The fast one gives up after 1.5 s, about 15
            // polls, and the standard one after 10 s. The settings have to be in place before
            // StartServer.
            Swissdec.UseSettings(new SwissdecSettings
            {
                ElmPolling = new Dictionary<PollingRateKind, SwissdecSettings.Polling>
                {
                    [PollingRateKind.Fast] = new SwissdecSettings.Polling { Interval = 0.1, Timeout = 1.5 },
                    [PollingRateKind.Standard] = new SwissdecSettings.Polling { Interval = 0.1, Timeout = 10 },
                },
                Services = { ["Elm"] = PivStandInProcess.Service(standIn.Port, "elm", 4) },
            });
            // Both declarations sit in the working directory, where create finds them by their
            // bare names.
            File.WriteAllText(Path.Combine(Swissdec.WorkingDirectory, "decl.xml"), "<SalaryDeclaration xmlns=\"urn:example:sd\"><Company><Name>ACME</Name></Company></SalaryDeclaration>");
            File.WriteAllText(Path.Combine(Swissdec.WorkingDirectory, "decl2.xml"), "<TaxDeclaration><Person/></TaxDeclaration>");
            // The server starts last, after the settings and files it needs exist.
            Swissdec.StartServer();
        }

        /// <summary>
        /// The server against a distributor whose results never come.
        /// </summary>
        public sealed class NeverFinishing : ElmServer
        {
            /// <summary>
            /// A million status calls is far beyond the roughly 100 polls a 10 s timeout allows, so
            /// results never come in time.
            /// </summary>
            public NeverFinishing() : base("--elm-results-after=1000000") { }
        }

        public SwissdecProcess Swissdec { get; }

        /// <summary>
        /// Open("x", "--port", "5") runs elm open DIR-x --port 5 --cab=x, so cabinet x always lives
        /// in folder DIR-x.
        /// </summary>
        public (int ExitCode, string Output) Open(string cab, params string[] options) =>
            Run(cab, options.Prepend("DIR-" + cab).Prepend("open").ToArray());

        /// <summary>
        /// Runs `elm VERB ARGS --cab=cab`.
        /// </summary>
        public (int ExitCode, string Output) Run(string cab, params string[] args) =>
            Swissdec.Run(args.Prepend("elm").Append("--cab=" + cab).ToArray());

        /// <summary>
        /// PathIn("x", "active", "1") gives WorkingDirectory/DIR-x/active/1.
        /// </summary>
        public string PathIn(string cab, params string[] parts) =>
            Path.Combine(parts.Prepend("DIR-" + cab).Prepend(Swissdec.WorkingDirectory).ToArray());

        public void Dispose()
        {
            // The program is disposed before the distributor it was polling.
            Swissdec.Dispose();
            standIn.Dispose();
        }
    }
}
