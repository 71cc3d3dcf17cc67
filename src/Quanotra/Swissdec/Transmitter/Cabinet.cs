using System.IO;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// An open cabinet: a folder whose commands the cabinet runs, registered with the Engine under
  /// its reference.
  /// </summary>
  public abstract class Cabinet : CommandTarget
  {
    protected Cabinet(Engine engine, string referenceId, DirectoryInfo folder)
      : base(engine.CommandBus, engine.CommandScheduler)
    {
      this.Engine = engine;
      this.ReferenceId = referenceId;
      this.Folder = folder;
    }

    public Engine Engine { get; }

    public string ReferenceId { get; }

    public DirectoryInfo Folder { get; }

    /// <summary>
    /// The consumer the cabinet sends its messages to (open --port), or null: send with
    /// Consumer?.Send(message).
    /// </summary>
    public ConsumerLink Consumer { get; set; }

    public override void Dispose()
    {
      this.Consumer?.Dispose();
      base.Dispose();
    }
  }
}
