/*
 * Wraps a failure together with the context of the command that raised it, putting "ERROR: " in
 * front of the inner message.
 */
using System;
using Quanotra.Swissdec.Transmitter;

namespace Quanotra.Swissdec.Transmitter
{
    public class CommandException : Exception
    {
        public CommandException(
            ICommandContext commandContext,
            Exception innerException)
            : base($"ERROR: {innerException.Message}", innerException)
        {
            CommandContext = commandContext;
        }
        public ICommandContext CommandContext { get; }
    }
}
