/*
 * Exception for command-line parse and run failures that carries the ICommandLineOptions instance
 * that raised it, so callers can inspect it or show its help.
 */
using System;

namespace Alririo.CommandLine
{
	public sealed class CommandLineException : Exception
	{
		public CommandLineException(ICommandLineOptions options, string message) : base(message) => Options = options;

		public CommandLineException(ICommandLineOptions options, string message, Exception innerException) : base(message, innerException) => Options = options;

		public ICommandLineOptions Options { get; }
	}
}
