/*
 * Runs one executable either as a gRPC server or as a client of it. A per-service session mutex
 * tells whether a server already exists. Run parses the first argument into a command, takes the
 * mutex and picks an action: an internal action from the options, the server handler, the client
 * handler, or relaunching this executable with a server flag and waiting for its channel. The
 * server handler runs while the mutex is held, but the chosen action is invoked only after the
 * mutex is released. The binder carries the URI, channel repository and deferred disposals shared
 * with the handlers.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Reactive.Disposables;
using Alririo;
using Alririo.Core;
using Alririo.ConsoleUI;
using Alririo.Grpc.Client;
using Alririo.Diagnostics;
using Alririo.Threading;

namespace Alririo.Grpc
{
	public class GrpcClientServerApplication : IDisposable
	{
		public delegate ICommandLineOptions CommandLineOptionsFactory(string[] args);
		public delegate Task RunClientHandler(string[] args, ICommandLineOptions options, IGrpcClientServerBinder binder);
		/// <summary>
		/// The returned action is run after the mutex is released, following disposal of the
		/// binder.
		/// </summary>
		public delegate Task<Action> RunServerHandler(string[] args, ICommandLineOptions options, IGrpcClientServerBinder binder);

		public GrpcClientServerApplication(Uri uri, IGrpcClientChannelRepository channelRepository)
			: this(new GrpcClientServerBinder(uri, channelRepository))
		{}

		public GrpcClientServerApplication(GrpcClientServerBinder binder)
		{
			this.binder = binder;
		}

		public async Task Run(string[] args, CommandLineOptionsFactory commandLineOptionsFactory, RunServerHandler runServer, RunClientHandler runClient)
		{
			// Reserved first arguments set the command and give null options; only other arguments
			// reach the options factory.
			ICommandLineOptions options = ParseCommandLine(args, commandLineOptionsFactory, out Command command);
			Action shutdown = Actions.Nop;

			// mutexCreated true is taken to mean no server is running for this service.
			using (CreateMutex(out bool mutexCreated))
			{
				TraceMT.WriteLine($"#### GrpcClientServerApplication.Run -- ENTER MUTEX (created = {mutexCreated})");
				shutdown = await Run(args, options, runServer, runClient, command, mutexCreated);
				TraceMT.WriteLine($"#### GrpcClientServerApplication.Run -- EXIT MUTEX (created = {mutexCreated})");
			}
			// Invoked outside the using block so the mutex is already released when shutdown or a
			// deferred rethrow runs.
			shutdown();
		}

		public void Dispose()
		{
			binder.Dispose();
		}

		async Task<Action> Run(string[] args, ICommandLineOptions options, RunServerHandler runServer, RunClientHandler runClient, Command command, bool serverNotRunning)
		{
			TraceMT.WriteLine($">>>> GrpcClientServerApplication.Run (command = {command}, serverNotRunning = {serverNotRunning})");
			try
			{
				bool runAsServer = (command == Command.RunAsServer) || (command == Command.RunAsServerConsole);
				Action internalAction = options?.GetInternalAction(args, runAsServer, serverNotRunning);
				// An internal action wins. Otherwise a server command with no server running runs
				// the server handler, and every other case takes the client-or-start path, which
				// launches a server itself when none runs.
				if (internalAction != null)
					return () => RunInternalAction(internalAction);
				else
				if (serverNotRunning)
				{
					if (runAsServer)
						return await RunServer(args, runServer, options).ConfigureAwait(false);
					else
						return RunClientOrStartServer(args, runClient, options, command, serverNotRunning);
				}
				else
					return RunClientOrStartServer(args, runClient, options, command, serverNotRunning);
			}
			finally
			{
				TraceMT.WriteLine($"<<<< GrpcClientServerApplication.Run (command = {command}, serverNotRunning = {serverNotRunning})");
			}
		}

		async Task<Action> RunServer(string[] args, RunServerHandler runServer, ICommandLineOptions options)
		{
			TraceMT.WriteLine(Con.ThickSeparator);
			// The closing separator is deferred so it is traced when the binder is disposed.
			binder.DeferDispose(Disposable.Create(() => TraceMT.WriteLine(Con.ThickSeparator)));

			Action shutdown = Actions.Nop;
			try
			{
				shutdown = await runServer(args, options, binder);
				return () => { Dispose(); shutdown(); };
			}
			catch (Exception e)
			{
				// A handler failure is deferred: the returned action disposes, runs the shutdown
				// (Nop if the handler threw before returning), then calls Rethrow on the caught
				// exception.
				return () => { Dispose(); shutdown?.Invoke(); e.Rethrow(); };
			}
			finally
			{
				// Runs when the handler's task finishes or fails, before the returned shutdown
				// action.
				GrpcSettings.Unregister(binder.ServiceName);
			}
		}

		async Task RunClient(string[] args, RunClientHandler runClient, ICommandLineOptions options, bool serverNotRunning)
		{
			Con.WriteLine();
			Con.WriteThinSeparator();
			TraceMT.WriteLine(Con.ThinSeparator);
			try
			{
				if (serverNotRunning)
					StartServerCore(false, options != null);
				await runClient(args, options, binder);
			}
			finally
			{
				TraceMT.WriteLine(Con.ThinSeparator);
				Con.WriteThinSeparator();
			}
		}

		Action RunClientOrStartServer(string[] args, RunClientHandler runClient, ICommandLineOptions options, Command command, bool serverNotRunning)
		{
			// Null options come from empty arguments, a reserved command or a missing factory, and
			// lead to starting or awaiting the server; otherwise the client runs and is waited on
			// synchronously.
			if (options is null)
				return () => StartServer(command, serverNotRunning, false);
			else
				return () => { RunClient(args, runClient, options, serverNotRunning).Wait(); };
		}

		void StartServer(Command command, bool serverNotRunning, bool createNoWindow)
		{
			// This path passes createNoWindow false, so the server starts quietly in its own
			// console with the "!!" flag.
			if (serverNotRunning)
				StartServerCore(true, createNoWindow);

			WaitChannelConnection();
			// Only GetUri and GetPort print; other commands just make sure the server is
			// reachable.
			switch (command)
			{
				case Command.GetUri:
					Con.WriteLine(binder.Uri.ToString());
					break;

				case Command.GetPort:
					Con.WriteLine(binder.Uri.Port.ToString());
					break;
			}
		}

		void StartServerCore(bool quiet, bool createNoWindow)
		{
			// The server is this same executable relaunched with a server flag as its only
			// argument.
			string tool = Process.GetCurrentProcess().MainModule.FileName;
			string tag = Path.GetFileNameWithoutExtension(tool);
			string flags = createNoWindow ? Constants.RunAsServerFlag : Constants.RunAsServerConsoleFlag;
			ProcessStartInfo startInfo = ProcessEx.CreateStartInfo(tool, flags);

			TraceMT.WriteLine("#### GrpcClientServerApplication.StartServer ({0} {1})", startInfo.FileName, startInfo.Arguments);

			if (!quiet)
			{
				Con.WriteLine(ConsoleColor.Cyan, tag + " -- Starting server...");
				Con.WriteLine(ConsoleColor.Yellow, "Cmd = " + startInfo.FileName + " " + startInfo.Arguments);
			}

			startInfo.CreateNoWindow = createNoWindow;
			// A windowed start goes through the shell, a hidden one does not, since CreateNoWindow
			// only applies without shell execution.
			startInfo.UseShellExecute = !createNoWindow;

			// Disposing the Process object only frees its handle; the started server keeps
			// running.
			using (Process.Start(startInfo))
			{}
		}

		IDisposable CreateMutex(out bool mutexCreated)
		{
			bool shared = !System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows);

			return new SessionMutex(binder.ServiceName, shared, out mutexCreated);
		}

		void WaitChannelConnection()
		{
			// Wait returns false after 10 seconds; a faulted task throws instead. The acquired
			// channel is released only when the binder is disposed.
			if (!binder.CreateClientChannelAsync().Wait(10_000))
				throw new TimeoutException("grpc channel connection timeout");
		}

		static void RunInternalAction(Action internalAction)
		{
			Con.WriteLine();
			Con.WriteThinSeparator();

			internalAction();

			Con.WriteThinSeparator();
		}

		static ICommandLineOptions ParseCommandLine(string[] args, CommandLineOptionsFactory commandLineOptionsFactory, out Command command)
		{
			command = Command.None;

			// Empty arguments leave Command.None and null options.
			if (args.Length > 0)
			{
				// Matching is case-insensitive, so "URI" selects GetUri.
				switch (args[0].ToLowerInvariant())
				{
					case Constants.RunAsServerFlag:
						command = Command.RunAsServer;
						return null;

					case Constants.RunAsServerConsoleFlag:
						command = Command.RunAsServerConsole;
						return null;

					case Constants.GetUriCommand:
						command = Command.GetUri;
						return null;

					case Constants.GetPortCommand:
						command = Command.GetPort;
						return null;

					default:
						if (commandLineOptionsFactory is null)
							return null;
						else
							return commandLineOptionsFactory(args);
				}
			}

			return null;
		}

		private enum Command
		{
			None,
			RunAsServer,
			RunAsServerConsole,
			GetUri,
			GetPort,
		}

		private static class Constants
		{
			public const string GetUriCommand = "uri";
			public const string GetPortCommand = "port";
			public const string RunAsServerFlag = "!";
			public const string RunAsServerConsoleFlag = "!!";
		}

		GrpcClientServerBinder binder;
	}
}
