namespace Quanotra.Swissdec.Transmitter
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Linq;
	using System.Reflection;
	using Alririo;
	using Alririo.ConsoleUI;


	/// <summary>
	/// A verb that groups subcommands: its first argument chooses the options type of the
	/// subcommand, which parses the arguments and makes the command. The subcommand is resolved on
	/// first use, after the derived constructor has completed the map.
	/// </summary>
	public abstract class RootCommandOptions : CommandOptions, ICommandOptions, Alririo.Grpc.ICommandLineOptions
	{
		protected RootCommandOptions(ICommandOptions parentOptions, IEnumerable<string> args)
			: base (parentOptions, args)
		{
			this.subcommandArgs = args.ToArray ();
		}


		/// <summary>
		/// The options of the whole command line of a client, run in its working directory.
		/// </summary>
		public static Alririo.Grpc.ICommandLineOptions	Create(string[] args)
		{
			return Create (args, new CommandContextOptions (CommandContextOptions.Default.SourceId, Guid.NewGuid ().ToString ("N"), Directory.GetCurrentDirectory ()));
		}


		/// <summary>
		/// Parses the whole command line at once, so that its errors are thrown here.
		/// </summary>
		public static RootCommandOptions			Create(IEnumerable<string> args, ICommandOptions contextOptions)
		{
			var options = new SwissdecRootCommandOptions (contextOptions, args);

			options.GetSubcommandOptions ();

			return options;
		}


		protected abstract Dictionary<string, Type>	SubcommandOptionsTypes { get; }

		protected override IEnumerable<string>		ArgumentPrototypes => new[] { "COMMAND", "[ARGS]*" };

		public override bool						IsInternal => this.SubcommandOptions?.IsInternal ?? false;


		/// <summary>
		/// Null when no subcommand is given or help is asked for.
		/// </summary>
		public ICommandOptions						SubcommandOptions => this.subcommandOptions ??= this.CreateSubcommandOptions ();


		/// <summary>
		/// A subcommand that cannot make its command (e.g. its cabinet is not open) reports it with
		/// its own name and usage.
		/// </summary>
		public override ICommand					CreateCommand()
		{
			var options = this.SubcommandOptions ?? throw new CommandLineException (this, "missing command");

			try
			{
				return options.CreateCommand ();
			}
			catch (Exception e) when (!(e is CommandLineException))
			{
				throw new CommandLineException (options, e);
			}
		}


		public override IInternalCommand			CreateInternalCommand()
		{
			return this.SubcommandOptions.CreateInternalCommand ();
		}


		/// <summary>
		/// Help and internal commands run in the client; every other command goes to the server.
		/// </summary>
		public Action								GetInternalAction(string[] args, bool shouldRunAsServer, bool serverNotRunning)
		{
			var options = this.GetSubcommandOptions ();

			if (options.Help || options is RootCommandOptions)
			{
				return options.ShowHelp;
			}

			if (options.IsInternal)
			{
				return () => options.CreateInternalCommand ().Execute ();
			}

			return null;
		}


		public new void								ShowHelp()
		{
			base.ShowHelp ();
			Con.WriteLine (ConsoleColor.Cyan, this.GetCommandsDescription ());
		}


		public new string							CreateParsingErrorMessage(string innerMessage)
		{
			return base.CreateParsingErrorMessage (innerMessage) + Environment.NewLine + this.GetCommandsDescription ();
		}


		/// <summary>
		/// The innermost options of the command line.
		/// </summary>
		private ICommandOptions						GetSubcommandOptions()
		{
			return this.SubcommandOptions is RootCommandOptions root ? root.GetSubcommandOptions () : this.SubcommandOptions ?? this;
		}


		private ICommandOptions						CreateSubcommandOptions()
		{
			var verb = this.subcommandArgs.FirstOrDefault ();

			if (verb == null)
			{
				return null;
			}

			// Options of the group itself, such as -h, come before any subcommand.
			if (verb.StartsWith ("-"))
			{
				this.Parse (this.subcommandArgs.Prepend (this.CommandVerb));
				return null;
			}

			if (!this.SubcommandOptionsTypes.TryGetValue (verb, out var type))
			{
				throw new CommandLineException (this, $"unknown command '{verb}'");
			}

			var verbConstructor = type.GetConstructor (new[] { typeof (string), typeof (ICommandOptions), typeof (IEnumerable<string>) });

			try
			{
				return (ICommandOptions) (verbConstructor != null
					? verbConstructor.Invoke (new object[] { verb, this, this.subcommandArgs })
					: Activator.CreateInstance (type, this, this.subcommandArgs));
			}
			catch (TargetInvocationException e)
			{
				e.InnerException.Rethrow ();
				throw;
			}
		}


		private string								GetCommandsDescription()
		{
			var lines = this.SubcommandOptionsTypes
				.Select (entry => $"  {entry.Key,-28}{Alririo.Reflection.Attributes.Get<DescriptionAttribute> (entry.Value).FirstOrDefault ()?.Description}");

			return "Commands:" + Environment.NewLine + string.Join (Environment.NewLine, lines) + Environment.NewLine;
		}


		private readonly string[]					subcommandArgs;
		private ICommandOptions						subcommandOptions;
	}


	/// <summary>
	/// The top level of the command line.
	/// </summary>
	[Description("Swissdec transmitter")]
	public class SwissdecRootCommandOptions : RootCommandOptions
	{
		public SwissdecRootCommandOptions(ICommandOptions parentOptions, IEnumerable<string> args)
			: base (parentOptions, args)
		{
		}

		public override string						CommandVerb => Verb;

		internal const string						Verb = "swissdec";

		protected override Dictionary<string, Type>	SubcommandOptionsTypes => subcommandOptionsTypes;

		private static readonly Dictionary<string, Type> subcommandOptionsTypes = new Dictionary<string, Type> ()
		{
			{ ElmRootCommandOptions.Verb, typeof (ElmRootCommandOptions) },
			{ KleRootCommandOptions.Verb, typeof (KleRootCommandOptions) },
			{ EngineConnectConsumerOptions.Verb, typeof (EngineConnectConsumerOptions) },
			{ PortOptions.Verb, typeof (PortOptions) },
		};
	}
}
