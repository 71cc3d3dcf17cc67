/*
 * Starts a gRPC transmitter process and hands control to GrpcClientServerApplication, passing it
 * RunAsServer and RunAsClient as the server and client callbacks. Main first installs trace
 * listeners and exception handlers, then creates a channel repository and the application, and
 * disposes them in reverse order. Trace targets come from the SD_TRACE_LISTENER environment
 * variable when it is set; otherwise no arguments or a first argument "!!" selects All, and any
 * other arguments select only Debug and LogFile. Any exception escaping the run is traced, written
 * to the console and turned into exit code -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using Alririo;
using Alririo.ConsoleUI;
using Alririo.Diagnostics;
using Alririo.Grpc;
using Alririo.Grpc.Client;
using Alririo.Linq;
using Alririo.Logging;
using Alririo.Reactive.Linq;
using Alririo.Reflection;
using Quanotra.Swissdec.Transmitter;
using Grpc.Core;
using SixLabors.ImageSharp;

namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// Several members are aliases with the same underlying value, for example RaNext and
    /// RefappsNext both equal 12; converting such a value back to a name can yield any of its
    /// aliases.
    /// </summary>
    internal enum CfgKle
    {
        Debug = 11,
        RefappsStable = Debug,
        RaStable = Debug,

        DebugNext = 12,
        RefappsNext = DebugNext,
        RaNext = DebugNext,

        DebugPatch = 13,
        RefappsPatch = DebugPatch,
        RaPatch = DebugPatch,

        Dbg = Debug,
    }


    /// <summary>
    /// The values 14 to 16 do not overlap with the values 11 to 13 used by CfgKle. As there, each
    /// value has several alias names.
    /// </summary>
    internal enum CfgIxmevan
    {
        Debug = 14,
        RefappsStable = Debug,
        RaStable = Debug,

        DebugNext = 15,
        RefappsNext = DebugNext,
        RaNext = DebugNext,

        DebugPatch = 16,
        RefappsPatch = DebugPatch,
        RaPatch = DebugPatch,

        Dbg = Debug,
    }


    /// <summary>
    /// Only the values 0 to 10 exist here; every other member is an alias of one of them, so
    /// RaProd, RefappsProd and ReleaseTest are all 7.
    /// </summary>
    internal enum CfgElm
    {
        Mock = 0,

        Eiv = 1,
        EivPlain = 2,

        Debug = 3,
        DebugNext = 4,
        DebugPatch = 5,

        ShowCase = 6,
        ReleaseTest = 7,
        Release = 8,

        DistributorStable = 9,
        DistributorNext = 10,


        RefappsStable = Debug,
        RefappsNext = DebugNext,
        RefappsPatch = DebugPatch,
        RefappsDemo = ShowCase,
        RefappsProd = ReleaseTest,
        DistributorProd = Release,

        E = Eiv,
        EP = EivPlain,

        Dbg = Debug,
        Rel = Release,

        RaStable = Debug,
        RaNext = DebugNext,
        RaPatch = DebugPatch,
        RaDemo = ShowCase,
        RaProd = ReleaseTest,

        Stable = DistributorStable,
        Next = DistributorNext,
        Prod = DistributorProd,
        Demo = ShowCase,
    }


    public class Program
    {
        [STAThread]
        private static async Task Main(string[] args)
        {
            // The returned disposable closes the listeners when Main ends, after the finally block
            // has written its trace line.
            using (SetupTracing(args))
            {
                SetupExceptionHandlers();

                TraceMT.WriteLine("#### " + Assembly.GetExecutingAssembly().GetTitle());
                TraceMT.WriteLine($">>>>>>>>>>>>>>>> Program.Main({args.ToStringEx()})");
                try
                {
                    using (var channelRepository = new GrpcChannelRepository())
                    using (var app = new GrpcClientServerApplication(Settings.TransmitterUri, channelRepository))
                    {
                        // Also disposes the application if the process exits before the using
                        // block is left.
                        AppDomain.CurrentDomain.ProcessExit += (s, e) => app.Dispose();

                        // The first lambda builds the root command options from the arguments; the
                        // two method groups are the role-specific entry points.
                        await app.Run(args, _args => RootCommandOptions.Create(_args), RunAsServer, RunAsClient);
                    }
                }
                catch (Exception ex)
                {
                    TraceMT.WriteLine(ex.ToString());

                    Con.WriteLine();
                    Con.WriteLine(ex, ex is CommandLineException || ex is TimeoutException);

                    // Main returns Task rather than int, so the failure code is set through
                    // Environment.ExitCode.
                    Environment.ExitCode = -1;
                }
                finally
                {
                    TraceMT.WriteLine($"<<<<<<<<<<<<<<<< Program.Main({args.ToStringEx()})");
                }
            }
        }


        private static async Task<Action> RunAsServer(string[] args, ICommandLineOptions options, IGrpcClientServerBinder binder)
        {
            TraceMT.WriteLine($">>>> Program.RunAsServer({options})");

            // The host uses insecure credentials, so the server listens without TLS.
            var server = binder.CreateServerHost(() => new GrpcServerHost(binder, ServerCredentials.Insecure));
            await server.Run(options);

            TraceMT.WriteLine($"<<<< Program.RunAsServer({options})");

            // Returns the server's Dispose as an Action instead of disposing it here, which leaves
            // the shutdown moment to the caller.
            return server.Dispose;
        }


        private static async Task RunAsClient(string[] args, ICommandLineOptions options, IGrpcClientServerBinder binder)
        {
            TraceMT.WriteLine($">>>> Program.RunAsClient({args.ToStringEx()})");

            // The client host is disposed as soon as the run over the raw arguments has completed.
            using (var client = await binder.CreateClientHost(c => new GrpcCommandDispatcherClient(c)))
            {
                await client.Run(args).EndAwait();
            }

            TraceMT.WriteLine($"<<<< Program.RunAsClient({args.ToStringEx()})");
        }


        private static IDisposable SetupTracing(string[] args)
        {
            GrpcEnvironment.SetLogger(new GrpcTraceLogger());
            TraceOptions.Instance.RxSubscription = false;

            // For example, no arguments or {"!!"} give All, while {"send"} gives Debug plus
            // LogFile.
            if (args.Length == 0 || (args.Length != 0 && args[0] == "!!"))
            {
                return Tracer.Setup(TracerTargets.All);
            }
            else
            {
                TraceMT.WriteLine();
                return Tracer.Setup(TracerTargets.Debug | TracerTargets.LogFile);
            }
        }


        private static void SetupExceptionHandlers()
        {
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                TraceMT.WriteLine((e.ExceptionObject as Exception).FormatTree());
            };

            // Only when SD_TRACE_EX1 is non-empty is every thrown exception traced, including
            // exceptions that are caught later.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SD_TRACE_EX1")))
            {
                TraceMT.WriteLine($"#### Trace first chance exceptions");

                AppDomain.CurrentDomain.FirstChanceException += delegate (object sender, FirstChanceExceptionEventArgs e)
                {
                    TraceMT.WriteLine($"1st Chance Exception: {e.Exception.FormatTree()}");
                };
            }
        }

        private static class Tracer
        {
            public static IDisposable Setup(TracerTargets? targets = null)
            {
                // Removes all existing listeners, including the default one, so that only the
                // chosen targets receive output.
                System.Diagnostics.Trace.Listeners.Clear();

                // NonNull drops the null that a failed log file creation yields. ToArray fixes the
                // instances, so the listeners that are added are the same ones that are closed
                // later; re-running the lazy iterator would create new ones.
                var listeners = GetListeners(targets).NonNull().ToArray();

                listeners.ForEach(listener => System.Diagnostics.Trace.Listeners.Add(listener));

                // Closes the listeners but leaves them registered in Trace.Listeners.
                return Disposable.Create(() => listeners.ForEach(listener => listener.Close()));
            }


            private static IEnumerable<System.Diagnostics.TraceListener> GetListeners(TracerTargets? targets)
            {
                var env = Environment.GetEnvironmentVariable("SD_TRACE_LISTENER");

                // A set environment variable overrides the targets argument. With neither of them,
                // a single DefaultTraceListener is used. Otherwise the flag value is split into
                // its single flags through EnumEx.GetFlags.
                return string.IsNullOrEmpty(env)
                    ? (targets == null)
                        ? EnumerableEx.Return<System.Diagnostics.TraceListener>(new System.Diagnostics.DefaultTraceListener())
                        : GetListeners(EnumEx.GetFlags(targets.Value))
                    : GetListeners(ParseEnvironment(env));
            }

            private static IEnumerable<System.Diagnostics.TraceListener> GetListeners(IEnumerable<TracerTargets> targets)
            {
                foreach (var t in targets)
                {
                    System.Diagnostics.TraceListener listener = null;

                    switch (t)
                    {
                    case TracerTargets.StdOut:
                        listener = new System.Diagnostics.ConsoleTraceListener(false);
                        break;
                    case TracerTargets.StdErr:
                        listener = new System.Diagnostics.ConsoleTraceListener(true);
                        break;
                    case TracerTargets.Debug:
                        listener = new System.Diagnostics.DefaultTraceListener();
                        break;
                    case TracerTargets.LogFile:
                        listener = CreateLogFileListener();
                        break;
                    // Values without a case, such as None or a combined value, produce no listener
                    // and are skipped.
                    default:
                        continue;
                    }

                    yield return listener;
                }
            }

            private static System.Diagnostics.TraceListener CreateLogFileListener()
            {
                try
                {
                    return new LogFileTraceListener("swissdec");
                }
                catch
                {
                    return null;
                }
            }

            // @"nul; std-out; d ; std-err ; log ; con"
            private static IEnumerable<TracerTargets> ParseEnvironment(string environment)
            {
                // Entries are lowercased, split on ';' and trimmed; for example "Std-Out; d ; log"
                // yields StdOut, Debug and LogFile, while "nul" yields nothing.
                foreach (var item in environment.ToLowerInvariant().Split(';').Select(s => s.Trim()))
                {
                    // A con or std entry counts only when it ends in out or err, so a bare "con"
                    // yields nothing. This check comes first, so "d" only matches entries that do
                    // not start with con or std.
                    if (item.StartsWith("con") || item.StartsWith("std"))
                    {
                        if (item.EndsWith("out"))
                        {
                            yield return TracerTargets.StdOut;
                        }
                        else if (item.EndsWith("err"))
                        {
                            yield return TracerTargets.StdErr;
                        }
                    }
                    else if (item.StartsWith("d"))
                    {
                        yield return TracerTargets.Debug;
                    }
                    else if (item.StartsWith("log"))
                    {
                        yield return TracerTargets.LogFile;
                    }
                }
            }
        }


        [Flags]
        private enum TracerTargets
        {
            None = 0,
            Debug = 0x0001,
            StdOut = 0x0002,
            StdErr = 0x0004,

            LogFile = 0x0008,

            /// <summary>
            /// All does not include StdErr.
            /// </summary>
            All = Debug | StdOut | LogFile
        }

    }
}
