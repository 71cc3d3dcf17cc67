/*
 * Base for commands run directly through Execute, with no target or bus, and named by the options'
 * command verb rather than the prefix that Command uses.
 */
namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Base class for internal commands.
  /// </summary>
  public abstract class InternalCommand : IInternalCommand
  {
    public abstract void Execute();

    public InternalCommand(ICommandOptions options)
    {
      this.Options = options;
    }

    public ICommandOptions Options { get; }

    public string Name
    {
      get { return this.Options.CommandVerb; }
    }

    public override string ToString()
    {
      return $"{this.Name} - {base.ToString()}";
    }
  }
}
