/*
 * Describes one command verb. Parse feeds the tokens to a Mono.Options OptionSet, which starts
 * with only -h/--help, and keeps the tokens it did not recognise as Arguments. Run then either
 * prints help or calls the supplied delegate with this object. Parse and run failures are rethrown
 * as CommandLineException, whose message adds either usage text or the executed command line.
 * Subclasses add options to OptionSet and override ArgumentPrototypes to name positional arguments
 * in the usage line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Alririo.ConsoleUI;
using Alririo.Linq;
using Alririo.Reflection;
using Mono.Options;

namespace Alririo.CommandLine
{
	public class CommandLineOptions : ICommandLineOptions
	{
		/// <summary>
		/// Raw tokens from the last non-empty Parse, used only by ToString; null until then.
		/// </summary>
		private IEnumerable<string> args;

		private readonly Func<ICommandLineOptions, Task> run;

		public CommandLineOptions(string verb, Func<ICommandLineOptions, Task> run)
		{
			this.run = run;
			CommandVerb = verb;
			Arguments = Enumerable.Empty<string>();
			OptionSet = new OptionSet
			{
				{ "h|help", "Show this message", v => Help = v != null }
			};
		}

		public string CommandVerb { get; }

		public OptionSet OptionSet { get; }

		public IEnumerable<string> Arguments { get; private set; }

		public bool Help { get; private set; }

		public bool ShowHelpIfNoArgs { get; set; }

		public virtual ICommandLineOptions Parse(IEnumerable<string> args)
		{
			try
			{
				// With no tokens the OptionSet is not consulted, so Arguments stays empty and Help
				// is set only when ShowHelpIfNoArgs is on.
				if (args.Any())
				{
					this.args = args;
					Arguments = ValidateArguments(OptionSet.Parse(args));
				}
				else if (ShowHelpIfNoArgs)
				{
					Help = true;
				}

				return this;
			}
			catch (OptionException e)
			{
				throw new CommandLineException(this, CreateParseErrorMessage(e.Message), e);
			}
		}

		public Task ShowHelp()
		{
			Con.WriteLine(ConsoleColor.Cyan, GetHelp());
			return Task.CompletedTask;
		}

		public Task Run()
		{
			if (Help)
				return ShowHelp();

			try
			{
				// Only exceptions thrown synchronously by the delegate are wrapped; a Task that
				// faults later reaches the caller unwrapped.
				return run(this);
			}
			catch (Exception e)
			{
				throw new CommandLineException(this, CreateRunErrorMessage(e.Message), e);
			}
		}

		public override string ToString() => string.Join(" ", (args ?? Enumerable.Empty<string>()).StartWith(CommandVerb));

		/// <summary>
		/// return placeholder-names (e.g. "URL", "FILE") of command line args
		/// </summary>
		protected virtual IEnumerable<string> ArgumentPrototypes => Enumerable.Empty<string>();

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
		
		private IEnumerable<string> ValidateArguments(IEnumerable<string> args)
		{
			// OptionSet.Parse returns the tokens it did not match, so a leftover that starts with
			// '-' is an option it does not know. For example, --verbose gives 'unknown option
			// --verbose' followed by the usage text.
			args.ForEach(arg =>
			{
				if (arg.StartsWith("-"))
					throw new CommandLineException(this, CreateParseErrorMessage("unknown option " + arg));
			});
			
			return args;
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
			output.WriteLine("Usage:");
			// Example: executable tool, verb copy and prototypes URL and FILE give '   tool copy
			// [OPTIONS]* URL FILE', because the leading "  " element is also joined with a space.
			var commandName = string.Join(" ", new[]{ "  ", CommandLineRootOptions.GetCommandVerb(), CommandVerb, "[OPTIONS]*"}.Concat(ArgumentPrototypes).NonNull());
			output.WriteLine(commandName);
			output.WriteLine();
			output.WriteLine("Options:");
			output.Write(OptionSet.GetDescription());
		}
	}
}
