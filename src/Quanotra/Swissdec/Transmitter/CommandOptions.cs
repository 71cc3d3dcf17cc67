/*
 * Base for parsed subcommand options: the constructor records the parent and the raw command line,
 * derives the usage prefix from the parent's prefix and this verb, and registers the shared help
 * and debug flags. Subclasses then call Parse, which skips the first element, lets Mono.Options
 * consume the known options, rejects any leftover dash-prefixed token and stores what remains as
 * Arguments. Source id, command id and working directory are read through the parent chain. Help
 * and parse-error text share one usage writer, and extension methods build contexts and exceptions
 * and resolve file paths against the working directory.
 */
namespace Quanotra.Swissdec.Transmitter
{
	using Mono.Options;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.IO;
	using System.Reflection;
	using System.ComponentModel;
	using Alririo.IO;
	using Alririo.Reflection;
	

	public abstract class CommandOptions : ICommandOptions
	{
		protected CommandOptions(ICommandOptions parentOptions, IEnumerable<string> args)
		{
			this.ParentOptions = parentOptions;
			this.CommandLine = args;

			// CommandVerb is abstract and is read here during base construction, so an override
			// must not depend on fields the subclass constructor sets. A null parent prefix
			// concatenates as empty, so verb "send" under a root gives " send", and "file" beneath
			// that gives " send file".
			this.CommandPrefix = parentOptions.CommandPrefix + " " + this.CommandVerb;

			// Mono.Options passes null for a flag switched off with a trailing "-", so only a
			// plain "-h" or "--debug" sets the property to true, and only once Parse has run.
			this.OptionSet = new OptionSet ()
				.Add ("h|help"	, "Show this message", v => this.Help = v != null)
				.Add ("debug"	, "Launch debugger"	 , v => this.LaunchDebugger = v != null);
		}

		#region ICommandOptions Members

		/// <summary>
		/// These three values are read from the parent on each access, so every level of nesting
		/// reports the identifiers and directory of its root.
		/// </summary>
		public string								CommandId => this.ParentOptions.CommandId;
		public string								SourceId => this.ParentOptions.SourceId;
		public string								CurrentWorkingDirectory => this.ParentOptions.CurrentWorkingDirectory;
								   
		/// <summary>
		/// Only the first DescriptionAttribute on the runtime type is used; with none this is null,
		/// and WriteUsage then leaves out the description block.
		/// </summary>
		public string								CommandDescription => Alririo.Reflection.Attributes.Get<DescriptionAttribute> (this.GetType ()).FirstOrDefault ()?.Description;

			   	 
		public void									ShowHelp()
		{
			Alririo.ConsoleUI.Con.WriteLine (ConsoleColor.Cyan, this.GetBanner () + this.GetUsage ());
		}

		#endregion


		public static string StdPivConfigurations = "debug, release, debugnext, stable, next";
		public static string ElmPivConfigurations = "debug, release, showcase, debugnext, stable, next, quality";
		public static string ElmAllConfigurations = "debug, release, eiv, eivPlain, showcase, debugnext, stable, next, quality";
		public static string ElmVersions = "5, 4";


		public virtual ICommand						CreateCommand()
		{
			// This default throws, so only subclasses that override it can be run as commands.
			throw new InvalidOperationException ($"Command not binded : '{this.CommandVerb}'");
		}

		public virtual IInternalCommand				CreateInternalCommand()
		{
			throw new InvalidOperationException ($"Internal command not binded : '{this.CommandVerb}'");
		}



		public string								CreateParsingErrorMessage(string innerMessage)
		{
			var writer = new StringWriter ();

			this.WriteParsingError (innerMessage, writer);

			return writer.ToString ();
		}



		protected OptionSet							OptionSet { get; }
		public ICommandOptions						ParentOptions { get; }
		public string								CommandPrefix { get; }
		protected virtual IEnumerable<string>		ArgumentPrototypes => Enumerable.Empty<string> ();
		public IEnumerable<string>					Arguments { get; protected set; }
		public bool									Help { get; private set; }
		public bool									LaunchDebugger { get; private set; }
		public IEnumerable<string>					CommandLine { get; private set; }
		public abstract string						CommandVerb { get; }
		public virtual  bool						IsInternal => false;


		protected IEnumerable<string>				Parse(IEnumerable<string> args)
		{
			try
			{
				// The first element is skipped. For example, ["send", "-h", "a.json"] sets Help
				// and yields ["a.json"], which is both stored in Arguments and returned.
				return this.Arguments = this.ValidateArguments (this.OptionSet.Parse (args.Skip (1)));
			}
			catch (OptionException e)
			{
				// Mono.Options errors, such as a missing option value, are rewrapped with these
				// options attached.
				throw new CommandLineException (this, e);
			}
		}


		/// <summary>
		/// Mono.Options leaves unregistered options among the extra arguments, so anything still starting
		/// with "-" is rejected here, including a lone "-".
		/// </summary>
		private IEnumerable<string>					ValidateArguments(IEnumerable<string> args)
		{
			args
				.ForEach (arg =>
					{
						if (arg.StartsWith("-"))
						{
							throw new CommandLineException (this, "unknown option " + arg);
						}
					});

			return args;
		}

		private string								GetUsage()
		{
			var writer = new StringWriter ();

			this.WriteUsage (writer);

			return writer.ToString ();
		}


		private void								WriteParsingError(string message, TextWriter output)
		{
			output.WriteLine (message);
			output.WriteLine ();
			this.WriteUsage (output);
		}

		private void								WriteUsage(TextWriter output)
		{
			output.WriteLine ("Usage:");

			var prefix       = "  " + this.CommandPrefix + " " + "[OPTIONS]* ";
			// With no prototypes this joins to an empty string, leaving the usage line as the
			// prefix followed by "[OPTIONS]* ".
			var prototypes   = string.Join (" ", this.ArgumentPrototypes);

			var usageLine 	 = prefix + prototypes;

			output.WriteLine (usageLine);

			var description = this.CommandDescription;

			if (!string.IsNullOrWhiteSpace (description))
			{
				output.WriteLine ();
				output.WriteLine (description);
			}

			output.WriteLine ();
			output.WriteLine ("Options:");
			
			var defs = this.OptionSet.GetDescription ();
			
			output.Write (defs);
		}
	}

	public static partial class CommandOptionsExtensions
	{
		public static ICommandContext				CreateCommandContext(this ICommandOptions self)
		{
			return new CommandContext (self.SourceId, self.CommandId, self.CommandVerb);
		}

		public static CommandException				CreateCommandException(this ICommandOptions self, Exception e)
		{
			// A plain exception is first wrapped as a CommandLineException and then, through the
			// overload below, in a CommandException carrying a fresh context.
			return self.CreateCommandException (new CommandLineException (self, e));
		}

		public static CommandException				CreateCommandException(this ICommandOptions self, CommandLineException e)
		{
			return new CommandException (self.CreateCommandContext (), e);
		}


		/// <summary>
		/// A null path gives null. An empty path falls back to the default directory or the working
		/// directory. An existing directory gets the default file name plus extension appended, so
		/// an empty path with the verb "export" resolves to "export.json" inside the working
		/// directory.
		/// </summary>
		public static string						GetFilePath(this ICommandOptions self, string filePath, string defaultDirectory = null, string defaultFileName = null, string defaultExtension = null)
		{
			if (filePath == null)
			{
				return null;
			}

			defaultFileName  = defaultFileName  ?? self.CommandVerb;
			defaultExtension = defaultExtension ?? ".json";

			if (filePath.Length == 0)
			{
				filePath = self.EnsureDirectoryName (defaultDirectory);
			}

			// Both the directory check and the full path are resolved against
			// CurrentWorkingDirectory.
			if (Directory.Exists (PathEx.GetFullPath (filePath, self.CurrentWorkingDirectory)))
			{
				return new DirectoryInfo (PathEx.GetFullPath (DirectoryName.Normalize (filePath, true), self.CurrentWorkingDirectory)).GetSubpath (defaultFileName + defaultExtension);
			}
			else
			{
				filePath = PathEx.GetFullPath (filePath, self.CurrentWorkingDirectory);
				
				// Only a path with no extension gets one: "out" becomes "out.json", while
				// "out.xml" is kept as it is.
				if (string.IsNullOrEmpty(Path.GetExtension(filePath)))
				{
					filePath += defaultExtension;
				}

				return filePath;
			}
		}


		public static string						EnsureDirectoryName(this ICommandOptions self, string defaultDirectory)
		{
			// Both null and "" fall back to the working directory, which throws on a root built
			// without one.
			if (string.IsNullOrEmpty (defaultDirectory))
			{
				return self.CurrentWorkingDirectory;
			}

			return defaultDirectory;
		}


		public static string						GetBanner(this ICommandOptions self)
		{
			var writer = new StringWriter ();

			writer.WriteLine (Assembly.GetEntryAssembly ().GetBanner ());
			writer.WriteLine ();

			return writer.ToString ();
		}
	}
}
