/*
 * Parsed options for one command invocation, which may sit under parent options. They hold
 * identifiers, descriptive text, the raw command line and arguments, the working directory, and
 * help, debugger and internal flags. They can also show help, build a regular or an internal
 * command, and format a parsing error message.
 */
using System.Collections.Generic;

namespace Quanotra.Swissdec.Transmitter
{
    public interface ICommandOptions
    {
        ICommandOptions ParentOptions { get; }
        string SourceId { get; }
        string CommandId { get; }
        string CommandDescription { get; }
        string CommandPrefix { get; }
        string CommandVerb { get; }
        IEnumerable<string> CommandLine { get; }
        IEnumerable<string> Arguments { get; }
        string CurrentWorkingDirectory { get; }
        bool Help { get; }
        bool LaunchDebugger { get; }
        bool IsInternal { get; }

        void ShowHelp();
        ICommand CreateCommand();
        IInternalCommand CreateInternalCommand();

        string CreateParsingErrorMessage(string innerMessage);
    }
}
