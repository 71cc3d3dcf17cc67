using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// The ELM cabinet verbs as a user runs them, against the distributor of the PIV stand-in.
    /// </summary>
    public class ElmCabinetTests
    {
        [Fact]
        public void CasesRunToTheirResultsAndMoveOnByReleaseNotifyStowAndDelete()
        {
            using var standIn = new PivStandInProcess("--elm-results-after=2");
            using var swissdec = Start(standIn);
            Assert.Equal(0, swissdec.Run("elm", "open", "DIR", "--cr", "manual", "--ri", "manual").ExitCode);
            Assert.Equal(0, swissdec.Run("elm", "create", "decl.xml", "-r", "avs", "-r", "uvg").ExitCode);
            Assert.Equal(0, swissdec.Run("elm", "create", "decl2.xml", "-r", "tax", "-t").ExitCode);

            var (runExit, run) = swissdec.Run("elm", "run", "--wait");
            var (statusExit, _) = swissdec.Run("elm", "status", "out.json", "--full");
            var (_, log) = swissdec.Run("elm", "log");

            Assert.Equal(0, runExit);
            Assert.Contains("active/1:uvg ResultAvailable", run);
            Assert.Contains("swissdec elm run -- Completed.", run);
            var avs = File.ReadAllText(Path.Combine(swissdec.WorkingDirectory, "DIR", "active", "1", "avs.result.xml"));
            var tax = File.ReadAllText(Path.Combine(swissdec.WorkingDirectory, "DIR", "active", "2", "tax.result.xml"));
            Assert.Contains("<Root>SalaryDeclaration</Root>", avs);
            Assert.Contains("<ElementCount>3</ElementCount>", avs);
            Assert.Contains("<Test>true</Test>", tax);
            Assert.NotEqual(Regex.Match(avs, "<Digest>(.+)</Digest>").Value, Regex.Match(tax, "<Digest>(.+)</Digest>").Value);
            Assert.Equal(0, statusExit);
            var status = File.ReadAllText(Path.Combine(swissdec.WorkingDirectory, "out.json"));
            Assert.Equal(3, Regex.Matches(status, "\"State\": \"ResultAvailable\"").Count);
            Assert.Contains(Path.Combine(swissdec.WorkingDirectory, "DIR", "active", "2", "tax.result.xml"), status);
            Assert.Matches(@"(?m)^active/1 [0-9a-f-]{36} uvg: ResultAvailable uvg\.result\.xml", log);

            var (_, release) = swissdec.Run("elm", "release", "-r", @"active\1:avs");
            var (_, notify) = swissdec.Run("elm", "notify", @"--ri=active\1:avs", "--ri=active/1:uvg");
            var (_, stow) = swissdec.Run("elm", "stow");
            var second = Regex.Match(log, @"(?m)^active/2 ([0-9a-f-]{36}) tax").Groups[1].Value;
            var (deleteExit, _) = swissdec.Run("elm", "delete", second);
            var (noCaseExit, noCase) = swissdec.Run("elm", "release", "-r", @"active\9:avs");

            Assert.Contains("active/1:avs CompletionReleaseCompleted", release);
            Assert.Contains("active/1:uvg ResultIntegrated", notify);
            Assert.Contains("Case stowed/1 ", stow);
            Assert.True(File.Exists(Path.Combine(swissdec.WorkingDirectory, "DIR", "stowed", "1", "avs.result.xml")));
            Assert.Equal(0, deleteExit);
            Assert.False(Directory.Exists(Path.Combine(swissdec.WorkingDirectory, "DIR", "active", "2")));
            Assert.Equal(255, noCaseExit);
            Assert.Contains("No case 'active/9' in ELM cabinet 'default'", noCase);
        }

        [Fact]
        public void MergeImportsAnotherFoldersCasesAndRunsThemInTheServerAfterReleasingTheClient()
        {
            using var standIn = new PivStandInProcess("--elm-results-after=2");
            using var swissdec = Start(standIn);
            swissdec.Run("elm", "open", "OTHER", "--cab=o");
            swissdec.Run("elm", "create", "decl.xml", "-r", "avs", "--cab=o");
            swissdec.Run("elm", "close", "--cab=o");
            swissdec.Run("elm", "open", "DIR", "--cr", "auto", "--ri", "auto");

            var (mergeExit, merge) = swissdec.Run("elm", "merge", "OTHER", "-d", "--run");
            var log = "";
            for (var i = 0; i < 50 && !log.Contains("ResultIntegrated"); i++, Thread.Sleep(200))
                log = swissdec.Run("elm", "log").Output;

            Assert.Equal(0, mergeExit);
            Assert.Contains("Polling goes on in the server", merge);
            Assert.False(Directory.Exists(Path.Combine(swissdec.WorkingDirectory, "OTHER")));
            Assert.Matches(@"(?m)^active/1 [0-9a-f-]{36} avs: ResultIntegrated avs\.result\.xml", log);
        }

        [Fact]
        public void APollingTimeoutPausesUntilResumedOrFailsWithAnError()
        {
            using var standIn = new PivStandInProcess("--elm-results-after=1000000");
            using var swissdec = Start(standIn);
            swissdec.Run("elm", "open", "DIR");

            var (pauseExit, pause) = swissdec.Run("elm", "create", "decl.xml", "-r", "avs", "-p", "pause", "-k", "fast", "-w");
            var (_, resume) = swissdec.Run("elm", "notify", @"--rsm=active\1:avs");
            var (errorExit, error) = swissdec.Run("elm", "create", "decl.xml", "-r", "uvg", "-p", "error", "-k", "fast", "-w");

            Assert.Equal(0, pauseExit);
            Assert.Contains("active/1:avs Paused", pause);
            Assert.Contains("active/1:avs Declared", resume);
            Assert.Equal(255, errorExit);
            Assert.Contains("active/2:uvg Failed", error);
            Assert.Contains("TimeoutException: Polling timeout: active/2:uvg", error);
        }

        /// <summary>
        /// The program with its settings pointing ELM at the stand-in, polling every 0.1 s and
        /// timing out after 1.5 s (fast) or 10 s (standard); two declarations in its folder.
        /// </summary>
        [Fact]
        public void ACabinetOpenedWithAPortSendsEachResultToTheConsumer()
        {
            var port = StandIn.FreePort().ToString();
            using var consumer = new StandIn("Consumer", port);
            consumer.WaitFor("listening");
            using var standIn = new PivStandInProcess();
            using var swissdec = Start(standIn);

            var (openExit, openOutput) = swissdec.Run("elm", "open", "DIR", "--port", port);
            swissdec.Run("elm", "create", "decl.xml", "-r", "avs", "--run", "--wait");

            Assert.Equal(0, openExit);
            Assert.Contains("answered: KleMessage<Ack>(Ack)", openOutput);
            var received = consumer.WaitFor("active/1:avs");
            Assert.Matches(@"ElmMessage[^""]*"",""SourceId"":""active/1:avs"",""TargetId"":""Kle"",""Payload"":""<ElmResult .*receiver=\\""avs\\"".*<Root>SalaryDeclaration</Root>", received);
        }

        private static SwissdecProcess Start(PivStandInProcess standIn)
        {
            var swissdec = new SwissdecProcess();
            var path = Path.Combine(swissdec.Home, "swissdec.settings.json");
            File.WriteAllText(path, $@"{{ ""ElmPolling"": {{ ""Fast"": {{ ""Interval"": 0.1, ""Timeout"": 1.5 }}, ""Standard"": {{ ""Interval"": 0.1, ""Timeout"": 10 }} }},
  ""Services"": {{ ""Elm"": {{ ""Uri"": ""http://127.0.0.1:{standIn.Port}/piv/elm"", ""Version"": 4 }} }} }}");
            swissdec.Environment["SWISSDEC_SETTINGS"] = path;
            File.WriteAllText(Path.Combine(swissdec.WorkingDirectory, "decl.xml"), "<SalaryDeclaration xmlns=\"urn:example:sd\"><Company><Name>ACME</Name></Company></SalaryDeclaration>");
            File.WriteAllText(Path.Combine(swissdec.WorkingDirectory, "decl2.xml"), "<TaxDeclaration><Person/></TaxDeclaration>");
            swissdec.StartServer();
            return swissdec;
        }
    }
}
