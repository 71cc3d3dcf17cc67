/*
 * Contract shared by root and verb options: Parse returns the object whose Run then executes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Alririo.CommandLine
{
	public interface ICommandLineOptions
	{
		string CommandVerb { get; }

		IEnumerable<string> Arguments { get; }

		ICommandLineOptions Parse(IEnumerable<string> args);

		Task ShowHelp();

		Task Run();
	}
}
