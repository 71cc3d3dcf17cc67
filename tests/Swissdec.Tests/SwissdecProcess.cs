using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Quanotra.Swissdec.Transmitter;

namespace Swissdec.Tests
{
    /// <summary>
    /// Runs the swissdec apphost as a user would, in a home folder of its own, so that the server
    /// it starts and the settings file that client and server share stay in a temporary folder.
    /// Disposing stops, by process id, every process started with that home.
    /// </summary>
    public sealed class SwissdecProcess : IDisposable
    {
        public static readonly string AppHost = FindAppHost();

        public SwissdecProcess()
        {
            Home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "swissdec-tests", Guid.NewGuid().ToString("N"))).FullName;
            WorkingDirectory = Directory.CreateDirectory(Path.Combine(Home, "work")).FullName;
        }

        public string Home { get; }

        public string WorkingDirectory { get; }

        public Dictionary<string, string> Environment { get; } = new Dictionary<string, string>();

        /// <summary>
        /// Runs one command line to its end and returns its exit code and what it printed.
        /// </summary>
        public (int ExitCode, string Output) Run(params string[] args)
        {
            // The output goes to a file: a server started by the client inherits it and keeps it
            // open, so only the end of the client is waited for.
            var outputPath = Path.Combine(Home, Guid.NewGuid().ToString("N") + ".out");
            var startInfo = CreateStartInfo(args);
            startInfo.FileName = "/bin/sh";
            startInfo.ArgumentList.Insert(0, "-c");
            startInfo.ArgumentList.Insert(1, "exec \"$0\" \"$@\" >\"$SWISSDEC_TEST_OUTPUT\" 2>&1");
            startInfo.ArgumentList.Insert(2, AppHost);
            startInfo.Environment["SWISSDEC_TEST_OUTPUT"] = outputPath;
            using var process = Process.Start(startInfo);

            if (!process.WaitForExit(90_000))
            {
                process.Kill(true);
                throw new TimeoutException("swissdec " + string.Join(" ", args) + System.Environment.NewLine + File.ReadAllText(outputPath));
            }
            return (process.ExitCode, File.ReadAllText(outputPath));
        }

        /// <summary>
        /// Writes the program's settings file in Home and gives it to the program through
        /// SWISSDEC_SETTINGS.
        /// </summary>
        public void UseSettings(SwissdecSettings settings)
        {
            var path = Path.Combine(Home, "swissdec.settings.json");
            File.WriteAllText(path, JsonConvert.SerializeObject(settings));
            Environment["SWISSDEC_SETTINGS"] = path;
        }

        /// <summary>
        /// Starts the server as a client does, but in Home, so that what a client names relative to
        /// its own folder is not found in the server's; and waits until it listens.
        /// </summary>
        public void StartServer()
        {
            var startInfo = CreateStartInfo("!");
            startInfo.WorkingDirectory = Home;
            using var server = Process.Start(startInfo);
            var (exitCode, output) = Run("port");
            if (exitCode != 0)
                throw new InvalidOperationException(output);
        }

        public void Dispose()
        {
            foreach (var pid in StartedProcessIds())
            {
                try { Process.GetProcessById(pid).Kill(true); } catch (ArgumentException) { } catch (InvalidOperationException) { }
            }
        }

        private ProcessStartInfo CreateStartInfo(params string[] args)
        {
            var startInfo = new ProcessStartInfo(AppHost) { WorkingDirectory = WorkingDirectory, UseShellExecute = false };
            foreach (var arg in args)
                startInfo.ArgumentList.Add(arg);
            startInfo.Environment["HOME"] = Home;
            startInfo.Environment["XDG_DATA_HOME"] = Path.Combine(Home, ".local", "share");
            foreach (var variable in Environment)
                startInfo.Environment[variable.Key] = variable.Value;
            return startInfo;
        }

        /// <summary>
        /// The processes whose environment has this home.
        /// </summary>
        private IEnumerable<int> StartedProcessIds()
        {
            var home = "HOME=" + Home;
            foreach (var dir in Directory.GetDirectories("/proc"))
            {
                if (!int.TryParse(Path.GetFileName(dir), out var pid))
                    continue;
                string environment;
                try { environment = File.ReadAllText(Path.Combine(dir, "environ")); } catch (Exception) { continue; }
                if (environment.Split('\0').Contains(home))
                    yield return pid;
            }
        }

        private static string FindAppHost()
        {
            var local = Path.Combine(AppContext.BaseDirectory, "swissdec");
            if (File.Exists(local))
                return local;
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var candidate = Path.Combine(dir.FullName, "bin", "Debug", "net10.0", "linux-x64", "swissdec");
                if (File.Exists(Path.Combine(dir.FullName, "swissdec.csproj")) && File.Exists(candidate))
                    return candidate;
            }
            throw new FileNotFoundException("swissdec apphost");
        }
    }
}
