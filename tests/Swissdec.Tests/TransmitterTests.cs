/*
 * Each test drives the real apphost through SwissdecProcess in a fresh temporary home and checks
 * only the exit code and the printed text. The uri/port test lets the client start the server
 * itself, while the cabinet test starts the server first with StartServer. Within one test every
 * Run goes to the same server, so what one command opens stays open for the next. A refused or
 * unknown command is expected to exit with 255 and print an ERROR line, sometimes followed by
 * usage.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// The jobs of the transmitter as a user runs them: a client process and the server it starts.
    /// </summary>
    public class TransmitterTests
    {
        [Fact]
        public void UriAndPortStartTheServerAndPrintItsAddress()
        {
            // A home of its own keeps this test's server apart from other tests' servers, and
            // Dispose kills it at the end.
            using var swissdec = new SwissdecProcess();

            var (uriExit, uriOutput) = swissdec.Run("uri");
            // Both commands run under one home, so the second must print the port that appears in
            // the address from the first.
            var (portExit, portOutput) = swissdec.Run("port");

            Assert.Equal(0, uriExit);
            Assert.Equal(0, portExit);
            var port = Regex.Match(uriOutput, @"http://127\.0\.0\.1:(\d+)/Quanotra/Swissdec/Transmitter/v1").Groups[1].Value;
            Assert.NotEqual("", port);
            // With (?m) the ^ matches at any line start, so the port must stand alone on a line;
            // trailing whitespace such as a carriage return is allowed.
            Assert.Matches(@"(?m)^" + port + @"\s*$", portOutput);
        }

        [Fact]
        public void ElmHelpListsTheElmVerbs()
        {
            using var swissdec = new SwissdecProcess();

            var (exitCode, output) = swissdec.Run("elm", "-h");

            Assert.Equal(0, exitCode);
            Assert.Contains("swissdec elm [OPTIONS]* COMMAND", output);
            Assert.Matches(@"open\s+Open ELM cabinet", output);
            Assert.Matches(@"stow\s+Stow ELM cabinet cases", output);
        }

        [Fact]
        public void ElmAndKleOpenThenCloseReportTheServersSuccess()
        {
            using var swissdec = new SwissdecProcess();
            // The server runs in Home, so the relative cabinet names below can only resolve
            // against the client's WorkingDirectory.
            swissdec.StartServer();

            // The order matters: each close needs the open before it, and the repeated close finds
            // nothing open.
            var (openExit, openOutput) = swissdec.Run("elm", "open", "cab");
            var (closeExit, closeOutput) = swissdec.Run("elm", "close");
            var (againExit, againOutput) = swissdec.Run("elm", "close");
            var (logExit, logOutput) = swissdec.Run("elm", "log");
            var (kleOpenExit, _) = swissdec.Run("kle", "open", "kcab");
            var (kleCloseExit, kleCloseOutput) = swissdec.Run("kle", "close");
            var (kleAgainExit, kleAgainOutput) = swissdec.Run("kle", "close");

            Assert.Equal(0, openExit);
            // The relative name "cab" must come back as a full path under the client's working
            // folder.
            Assert.Contains("ELM cabinet 'default' opened: " + Path.Combine(swissdec.WorkingDirectory, "cab"), openOutput);
            Assert.Contains("swissdec elm open -- Completed.", openOutput);
            Assert.True(Directory.Exists(Path.Combine(swissdec.WorkingDirectory, "cab")));
            Assert.Equal(0, closeExit);
            Assert.Contains("swissdec elm close -- Completed.", closeOutput);
            Assert.Equal(255, againExit);
            Assert.Contains("ERROR: InvalidOperationException: ELM cabinet 'default' is not open", againOutput);
            Assert.Equal(255, logExit);
            // Once the cabinet is closed, log is refused too, and the usage for elm log is
            // printed.
            Assert.Contains("log -- ERROR: ELM cabinet 'default' is not open", logOutput);
            Assert.Contains("swissdec elm log [OPTIONS]*", logOutput);
            Assert.Equal(0, kleOpenExit);
            Assert.Equal(0, kleCloseExit);
            Assert.Contains("KLE cabinet 'default' closed: " + Path.Combine(swissdec.WorkingDirectory, "kcab"), kleCloseOutput);
            Assert.Equal(255, kleAgainExit);
            Assert.Contains("ERROR: InvalidOperationException: KLE cabinet 'default' is not open", kleAgainOutput);
        }

        [Fact]
        public void UnknownVerbPrintsTheErrorAndUsage()
        {
            using var swissdec = new SwissdecProcess();

            var (exitCode, output) = swissdec.Run("frobnicate");

            Assert.Equal(255, exitCode);
            Assert.Contains("ERROR: unknown command 'frobnicate'", output);
            Assert.Contains("Usage:", output);
            // The general usage lists the verbs, kle among them.
            Assert.Matches(@"kle\s+Execute KLE subcommands", output);
        }
    }
}
