using System.Text.RegularExpressions;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// elm/kle ping and check against the PIV stand-in, the settings pointing at it.
    /// </summary>
    public class PingCheckTests
    {
        [Fact]
        public void ElmPingPrintsOneOnlineStateWithLatencyPerPing()
        {
            using var standIn = new PivStandInProcess();
            using var swissdec = new SwissdecProcess();
            PivStandInProcess.PointSettingsAt(swissdec, standIn.Port);

            var (exitCode, output) = swissdec.Run("elm", "ping", "-n", "3", "-t", "0.5");

            Assert.Equal(0, exitCode);
            Assert.Contains($"Elm.Debug target: http://127.0.0.1:{standIn.Port}/piv/elm (protocol 4.0)", output);
            // With "-n 3", the output must hold exactly three Online lines, one per ping.
            Assert.Equal(3, Regex.Matches(output, @"(?m)^Online, Local: .+, Server: .+, Latency: \d+ ms").Count);
            Assert.Contains("swissdec elm ping -- Completed.", output);
        }

        /// <summary>
        /// The clocks may differ by up to five minutes either way; beyond, ping prints a time
        /// mismatch.
        /// </summary>
        [Fact]
        public void PingIsOnlineWithinFiveMinutesOfTheServerClockAndAMismatchBeyond()
        {
            using var standIn = new PivStandInProcess();
            using var swissdec = new SwissdecProcess();
            PivStandInProcess.PointSettingsAt(swissdec, standIn.Port);

            // Against the five-minute tolerance, 4.5 stays within, -5.5 falls outside behind the
            // server, and 30 falls outside ahead of it.
            var (withinExit, within) = swissdec.Run("elm", "ping", "-d", "4.5");
            var (beforeExit, before) = swissdec.Run("elm", "ping", "-d", "-5.5");
            var (aheadExit, ahead) = swissdec.Run("kle", "ping", "-d", "30");

            Assert.Equal(0, withinExit);
            Assert.Matches(@"(?m)^Online, ", within);
            Assert.Equal(0, beforeExit);
            // -5.5 minutes is -0:05:30; the pattern accepts seconds from 20 to 39, so the measured
            // gap may drift a little from that.
            Assert.Matches(@"(?m)^TimeMismatch, .+ = -0:05:[23]\d", before);
            Assert.Equal(0, aheadExit);
            // The gap is expected to read 0:29:xx, just under the 30 minutes passed with -d.
            Assert.Matches(@"(?m)^TimeMismatch, Time mismatch: .+ = 0:29:\d\d\.\d+ \(tolerance 0:05:00\), Latency: \d+ ms", ahead);
            Assert.Contains("swissdec kle ping -- Completed.", ahead);
        }

        [Fact]
        public void PingOfAServerThatIsNotThereEndsWithAnOfflineState()
        {
            using var swissdec = new SwissdecProcess();
            PivStandInProcess.PointSettingsAt(swissdec, StandIn.FreePort());

            var (exitCode, output) = swissdec.Run("elm", "ping");

            Assert.Equal(0, exitCode);
            Assert.Matches(@"(?m)^Offline, Local: .+HttpRequestException: Connection refused", output);
            Assert.Contains("swissdec elm ping -- Completed.", output);
        }

        [Fact]
        public void CheckPrintsTheResultTheServiceComputed()
        {
            using var standIn = new PivStandInProcess();
            using var swissdec = new SwissdecProcess();
            PivStandInProcess.PointSettingsAt(swissdec, standIn.Port);

            var (elmExit, elm) = swissdec.Run("elm", "check", "--op2", "1.5");
            var (kleExit, kle) = swissdec.Run("kle", "check");

            Assert.Equal(0, elmExit);
            // With --op2 1.5 the elm result is 3.00 x 1.5 = 4.500; kle without --op2 prints 1.00
            // and four decimals.
            Assert.Contains("CheckInteroperability: 3.00 x 1.5 = 4.500, Local: ", elm);
            Assert.Contains("swissdec elm check -- Completed.", elm);
            Assert.Equal(0, kleExit);
            Assert.Contains("CheckInteroperability: 3.00 x 1.00 = 3.0000, Local: ", kle);
            Assert.Contains("swissdec kle check -- Completed.", kle);
        }
    }
}
