namespace Quanotra.Swissdec.Transmitter
{
	using System;
	using System.Collections.Generic;
	
	/// <summary>
	/// Bare options carrying only source and command identifiers, and the working directory when one
	/// is given; every member that needs a parsed command line throws NotSupportedException, so it
	/// can serve as the root parent but never be parsed or shown.
	/// </summary>
	public class CommandContextOptions : ICommandOptions
	{


		public CommandContextOptions(string sourceId, string commandId)
		{
			this.SourceId = sourceId;
			this.CommandId = commandId;
		}


		/// <summary>
		/// The root of a client's command line, run in that client's working directory.
		/// </summary>
		public CommandContextOptions(string sourceId, string commandId, string currentWorkingDirectory)
			: this (sourceId, commandId)
		{
			this.currentWorkingDirectory = currentWorkingDirectory;
		}
		
		
		public string								SourceId { get; }
		public string								CommandId { get; }


		/// <summary>
		/// Both identifiers are fresh GUIDs in "N" format, fixed once per process, so every command
		/// built from Default shares them.
		/// </summary>
		public static readonly CommandContextOptions Default = new CommandContextOptions (Guid.NewGuid ().ToString ("N"), Guid.NewGuid ().ToString ("N"));


		/// <summary>
		/// Null parent and prefix end the chain that CommandOptions walks; a child prefix built on
		/// this starts with a space.
		/// </summary>
		public ICommandOptions						ParentOptions => null;
		public string								CommandPrefix => null;
		public string								CommandVerb => null;
		public string								CommandDescription => throw new NotSupportedException ();
		public string								CurrentWorkingDirectory => this.currentWorkingDirectory ?? throw new NotSupportedException ();

		public IEnumerable<string>					CommandLine => throw new NotSupportedException ();
		public IEnumerable<string>					Arguments => throw new NotSupportedException ();
		public bool									Help => throw new NotSupportedException ();
		public bool									LaunchDebugger => throw new NotSupportedException ();
		public bool									IsInternal => throw new NotSupportedException ();



		public ICommand								CreateCommand()
		{
			throw new NotSupportedException ();
		}


		public IInternalCommand						CreateInternalCommand()
		{
			throw new NotSupportedException ();
		}

		public string								CreateParsingErrorMessage(string innerMessage)
		{
			throw new NotSupportedException ();
		}


		public void									ShowHelp()
		{
			throw new NotSupportedException ();
		}


		private readonly string						currentWorkingDirectory;

	}


}
