using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Swissdec.Tests
{
    /// <summary>
    /// The PIV stand-in (stubs/PivStandIn) started on a free port; Dispose stops it.
    /// </summary>
    public sealed class PivStandInProcess : IDisposable
    {
        private readonly Process process;

        /// <summary>
        /// Extra arguments follow the port, e.g. --elm-results-after=N.
        /// </summary>
        public PivStandInProcess(params string[] args)
        {
            Port = FreePort();
            using var listening = new ManualResetEventSlim();
            process = new Process { StartInfo = new ProcessStartInfo(FindStandIn(), string.Join(" ", args.Prepend(Port.ToString()))) { RedirectStandardOutput = true, UseShellExecute = false } };
            process.OutputDataReceived += (s, e) => { if (e.Data?.Contains("listening") == true) listening.Set(); };
            process.Start();
            process.BeginOutputReadLine();
            if (!listening.Wait(30_000))
                throw new InvalidOperationException("piv-standin did not start");
        }

        public int Port { get; }

        /// <summary>
        /// Writes a settings file pointing ELM and KLE at 127.0.0.1:port and gives it to the
        /// program through SWISSDEC_SETTINGS.
        /// </summary>
        public static void PointSettingsAt(SwissdecProcess swissdec, int port)
        {
            var path = Path.Combine(swissdec.Home, "swissdec.settings.json");
            File.WriteAllText(path, $@"{{ ""Proxy"": """", ""Services"": {{
  ""Elm"": {{ ""Uri"": ""http://127.0.0.1:{port}/piv/elm"", ""Version"": 4 }},
  ""Kle"": {{ ""Uri"": ""http://127.0.0.1:{port}/piv/kle"", ""Version"": 1 }} }} }}");
            swissdec.Environment["SWISSDEC_SETTINGS"] = path;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            try { process.Kill(true); } catch (InvalidOperationException) { }
            process.Dispose();
        }

        private static string FindStandIn()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, "stubs", "PivStandIn", "bin", "Debug", "net10.0", "piv-standin");
                if (File.Exists(Path.Combine(dir.FullName, "swissdec.csproj")) && File.Exists(candidate))
                    return candidate;
            }
            throw new FileNotFoundException("piv-standin");
        }
    }
}
