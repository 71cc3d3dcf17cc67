/*
 * Holds the source, command id and command name that tag an event with the command it came from,
 * built from a wire message, a command, a command target or parsed options.
 */
using Quanotra.Swissdec.Transmitter.Proto;



namespace Quanotra.Swissdec.Transmitter
{
  public class CommandContext : ICommandContext
  {
    public CommandContext(Proto.CommandContext ctx)
      : this(ctx.SourceId, ctx.CommandId, ctx.CommandName)
    {
    }

    /// <summary>
    /// Format "N" gives 32 hex digits without hyphens.
    /// </summary>
    public CommandContext(ICommand cmd)
      : this(cmd.SourceId, cmd.EntityId.ToString("N"), cmd.Name)
    {
    }

    /// <summary>
    /// Only the source is set here, and the command id and name stay null.
    /// </summary>
    public CommandContext(ICommandTarget cmdTarget)
      : this(cmdTarget.EntityId.ToString("N"), null, null)
    {
    }

    public CommandContext(ICommandOptions opts)
      : this(opts.SourceId, opts.CommandId, opts.CommandPrefix)
    {
    }

    public CommandContext(string sourceId, string commandId, string commandName)
    {
      this.SourceId = sourceId;
      this.CommandId = commandId;
      this.CommandName = commandName;
    }

    public string SourceId { get; }

    public string CommandId { get; }

    public string CommandName { get; }
  }
}
