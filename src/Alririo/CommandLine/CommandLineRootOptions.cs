/*
 * Top-level parser that splits the token list at the first token matching a child's verb, ignoring
 * case. The tokens before it go to a root CommandLineOptions and the rest go to that child. Run
 * then prefers root help, then the parsed child, then the root delegate. The usage text lists the
 * root options and the child verbs, and the command name comes from the running executable's file
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alririo.ConsoleUI;
using Alririo.Reflection;
using Mono.Options;

namespace Alririo.CommandLine
{
	public class CommandLineRootOptions : ICommandLineOptions
	{
		private ICommandLineOptions childOptions;

		/// <summary>
		/// Environment.GetCommandLineArgs()[0] is the program path, so '/opt/tool.exe' yields
		/// 'tool'.
		/// </summary>
		public static string GetCommandVerb() => Path.GetFileNameWithoutExtension(Environment.GetCommandLineArgs()[0]);

		public CommandLineRootOptions(Func<ICommandLineOptions, Task> run, params ICommandLineOptions[] children)
			: this(run, children.AsEnumerable())
		{
		}

		/// <summary>
		/// Wraps the delegate in a CommandLineOptions named 'root', so the root still gets the
		/// -h/--help option.
		/// </summary>
		public CommandLineRootOptions(Func<ICommandLineOptions, Task> run, IEnumerable<ICommandLineOptions> children)
			: this(new CommandLineOptions("root", run), children.AsEnumerable())
		{
		}

		public CommandLineRootOptions(CommandLineOptions rootOptions, params ICommandLineOptions[] children)
			: this(rootOptions, children.AsEnumerable())
		{
		}

		public CommandLineRootOptions(CommandLineOptions rootOptions, IEnumerable<ICommandLineOptions> children)
		{
			this.rootOptions = rootOptions;
			this.children = children;
		}

		public string CommandVerb => GetCommandVerb();

		/// <summary>
		/// The root has no option set of its own; its options live in rootOptions.OptionSet.
		/// </summary>
		public OptionSet OptionSet => null;

		public IEnumerable<string> Arguments { get; private set; }

		readonly List<string> rootArgs = new List<string>();

		readonly List<string> childArgs = new List<string>();

		readonly CommandLineOptions rootOptions;

		readonly IEnumerable<ICommandLineOptions> children;

		public ICommandLineOptions Parse(IEnumerable<string> args)
		{
			try
			{
				// Example with child verb build: '-h Build x' gives rootArgs ['-h'] and childArgs
				// ['Build','x'], with the verb included.
				rootArgs.InsertRange(0, args.TakeWhile(a => !ChildVerbs.Contains(a, StringComparer.OrdinalIgnoreCase)));
				childArgs.InsertRange(0, args.Skip(rootArgs.Count));

				// If no child verb appears among the tokens, only the root part is parsed.
				if (childArgs.Count() == 0)
				{
					rootOptions.Parse(rootArgs);

					return this;
				}
				else
				{
					// Root tokens before the verb are parsed too, and Run on this runs the child
					// unless root help was asked for.
					rootOptions.Parse(rootArgs);
					childOptions = ParseChild();

					return this;
				}
			}
			catch (OptionException e)
			{
				throw new CommandLineException(this, CreateParseErrorMessage(e.Message), e);
			}
		}

		public Task Run(IEnumerable<string> args) => Parse(args).Run();

		public Task Run()
		{
			// Root help wins even when a child verb follows, so '-h build' shows the root help.
			if (rootOptions.Help)
				return ShowHelp();

			if (childOptions != null)
				return childOptions.Run();

			try
			{
				return rootOptions.Run();
			}
			catch (Exception e)
			{
				throw new CommandLineException(this, CreateRunErrorMessage(e.Message), e);
			}
		}

		public Task ShowHelp()
		{
			Con.WriteLine(ConsoleColor.Cyan, GetHelp());
			return Task.CompletedTask;
		}

		/// <summary>
		/// Shows the executable name with the root tokens only; child tokens are not included.
		/// </summary>
		public override string ToString() => string.Join(" ", rootArgs.StartWith(CommandVerb));

		IEnumerable<string> ChildVerbs => children.Select(child => child.CommandVerb);

		private string CreateParseErrorMessage(string message)
		{
			var output = new StringWriter();
			output.WriteLine(message);
			output.WriteLine();
			WriteUsage(output);
			return output.ToString();
		}

		private string CreateRunErrorMessage(string message)
		{
			var output = new StringWriter();
			output.WriteLine(message);
			output.WriteLine();
			output.WriteLine($"Executing command: {this}");
			return output.ToString();
		}

		private ICommandLineOptions ParseChild()
		{
			string childVerb = childArgs.First();
			// LastOrDefault makes a later child win when two share a verb; the chosen child parses
			// only the tokens after the verb.
			var child = children.LastOrDefault(o => o.CommandVerb.Equals(childVerb, StringComparison.OrdinalIgnoreCase));
			
			if (child != null)
				return child.Parse(childArgs.Skip(1));

			if (childVerb.StartsWith("-"))
				throw new CommandLineException(this, $"Unknown option '{childVerb}'");

			throw new CommandLineException(this, $"Unknown command '{childVerb}'");
		}

		private string GetHelp()
		{
			var output = new StringWriter();
			WriteBanner(output);
			WriteUsage(output);
			return output.ToString();
		}

		private string GetUsage()
		{
			var output = new StringWriter();
			WriteUsage(output);
			return output.ToString();
		}

		private void WriteBanner(TextWriter output)
		{
			output.WriteLine(System.Reflection.Assembly.GetEntryAssembly().GetBanner());
			output.WriteLine();
		}

		private void WriteUsage(TextWriter output)
		{
			var commandName = CommandVerb;

			output.WriteLine("Usage:");
			// With children, two usage forms are shown plus a comma-separated list of their verbs;
			// without children, a single form with free ARGS is shown.
			if (children.Any())
			{
				output.WriteLine("  " + commandName + " [OPTIONS]*");
				output.WriteLine("  " + commandName + " COMMAND [COMMAND-ARGS]*");
				output.WriteLine();
				output.WriteLine("Options:");
				output.WriteLine(rootOptions.OptionSet.GetDescription());
				output.WriteLine();
				output.WriteLine("Commands:");
				output.WriteLine("  " + string.Join(", ", children.Select(child => child.CommandVerb)));
			}
			else
			{
				output.WriteLine("  " + commandName + " [OPTIONS]* [ARGS]*");
				output.WriteLine();
				output.WriteLine("Options:");
				output.WriteLine(rootOptions.OptionSet.GetDescription());
			}
		}
	}
}
