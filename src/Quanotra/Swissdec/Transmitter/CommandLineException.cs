using System;


namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Exception that must be thrown if an error arises while converting a command line
  /// to a command.
  /// Forwards its message and inner exception to a <see cref="ICommandOptions"/>, which
  /// provides an extended message, including information on the received command line.
  /// </summary>
  public sealed class CommandLineException : Exception
  {
    /// <summary>
    /// The base message is built by the options before the exception exists, so it already carries
    /// the command-line information; the options are kept for later conversion.
    /// </summary>
    public CommandLineException(ICommandOptions options, string message)
      : base(options.CreateParsingErrorMessage(message))
    {
      this.Options = options;
    }


    public CommandLineException(ICommandOptions options, Exception innerException)
      : base(options.CreateParsingErrorMessage(innerException.Message), innerException)
    {
      this.Options = options;
    }

    public ICommandOptions Options { get; }

    /// <summary>
    /// Lets callers turn a parsing failure into a command exception bound to the same options.
    /// </summary>
    public CommandException AsCommandException()
    {
      return this.Options.CreateCommandException(this);
    }
  }
}
