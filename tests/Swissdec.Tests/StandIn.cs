/*
 * Starts a helper program built under the repository's stubs folder as a child process. Its
 * standard output and error lines are appended to one shared buffer, which WaitFor polls. Dispose
 * kills the whole process tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Swissdec.Tests
{
    /// <summary>
    /// A stand-in program of stubs/ (built with the tests), run with its output kept.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        /// <summary>
        /// The program built in stubs/NAME: bin/Debug/net10.0/PROGRAM, by default linux-x64/NAME.
        /// </summary>
        public static string PathOf(string name, string program = null)
        {
            // Walks upward from the test output folder to the first folder that holds
            // swissdec.csproj.
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "swissdec.csproj")))
                    return Path.Combine(dir.FullName, "stubs", name, "bin", "Debug", "net10.0", program ?? Path.Combine("linux-x64", name));
            }
            // Reached only when no ancestor folder holds swissdec.csproj.
            throw new FileNotFoundException(name);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public StandIn(string name, params string[] args)
            : this(PathOf(name), new Dictionary<string, string>(), args)
        {
        }

        /// <summary>
        /// The program at path, with extra variables in its environment.
        /// </summary>
        public StandIn(string path, IDictionary<string, string> environment, params string[] args)
        {
            var startInfo = new ProcessStartInfo(path) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (var arg in args)
                startInfo.ArgumentList.Add(arg);
            foreach (var variable in environment)
                startInfo.Environment[variable.Key] = variable.Value;
            process = Process.Start(startInfo);
            // The handlers run on other threads, so every access to the buffer locks it; lines
            // from both streams interleave in arrival order.
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            // Asynchronous reading starts only after both handlers are attached, so no line is
            // missed.
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
        }

        public string Output { get { lock (output) return output.ToString(); } }

        /// <summary>
        /// Waits (at most 30 s) until the output holds the text; returns the output.
        /// </summary>
        public string WaitFor(string text)
        {
            // 300 polls of 100 ms give the 30 s limit; on timeout the output is returned anyway,
            // so the caller must check it.
            for (var i = 0; i < 300 && !Output.Contains(text); i++)
                Thread.Sleep(100);
            return Output;
        }

        public void Dispose()
        {
            // Kill(true) also ends child processes; the exception is swallowed for a process that
            // is no longer running.
            try { process.Kill(true); } catch (InvalidOperationException) { }
            process.Dispose();
        }

        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();
    }
}
