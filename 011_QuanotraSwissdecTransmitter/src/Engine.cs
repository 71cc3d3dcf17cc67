using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Concurrency;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The target of the commands that need no cabinet; it keeps the open cabinets by reference.
  /// </summary>
  public class Engine : CommandTarget
  {
    public Engine(ICommandBus commandBus, IScheduler commandScheduler)
      : base(commandBus, commandScheduler)
    {
      this.CommandScheduler = commandScheduler;
    }

    public IScheduler CommandScheduler { get; }

    /// <summary>
    /// The consumer this transmitter connected to (connect), or null.
    /// </summary>
    public ConsumerLink Consumer { get; set; }

    public ElmCabinet OpenElmCabinet(string cabinetReferenceId) => Find(this.elmCabinets, cabinetReferenceId, "ELM");

    public KleCabinet OpenKleCabinet(string cabinetReferenceId) => Find(this.kleCabinets, cabinetReferenceId, "KLE");

    public void Register(ElmCabinet cabinet) => Add(this.elmCabinets, cabinet.ReferenceId, cabinet, "ELM");

    public void Register(KleCabinet cabinet) => Add(this.kleCabinets, cabinet.ReferenceId, cabinet, "KLE");

    public ElmCabinet CloseElmCabinet(string cabinetReferenceId) => Remove(this.elmCabinets, cabinetReferenceId, "ELM");

    public KleCabinet CloseKleCabinet(string cabinetReferenceId) => Remove(this.kleCabinets, cabinetReferenceId, "KLE");

    public override void Dispose()
    {
      lock (this.elmCabinets)
      {
        foreach (var cabinet in this.elmCabinets.Values)
          cabinet.Dispose();
        foreach (var cabinet in this.kleCabinets.Values)
          cabinet.Dispose();
      }
      this.Consumer?.Dispose();
      base.Dispose();
    }

    private T Find<T>(Dictionary<string, T> cabinets, string referenceId, string kind)
    {
      lock (this.elmCabinets)
        return cabinets.TryGetValue(referenceId, out var cabinet)
          ? cabinet
          : throw new InvalidOperationException($"{kind} cabinet '{referenceId}' is not open");
    }

    /// <summary>
    /// A cabinet whose reference is taken already is disposed.
    /// </summary>
    private void Add<T>(Dictionary<string, T> cabinets, string referenceId, T cabinet, string kind) where T : IDisposable
    {
      lock (this.elmCabinets)
      {
        if (!cabinets.TryAdd(referenceId, cabinet))
        {
          cabinet.Dispose();
          throw new InvalidOperationException($"{kind} cabinet '{referenceId}' is already open");
        }
      }
    }

    private T Remove<T>(Dictionary<string, T> cabinets, string referenceId, string kind) where T : IDisposable
    {
      T cabinet = Find(cabinets, referenceId, kind);
      lock (this.elmCabinets)
        cabinets.Remove(referenceId);
      cabinet.Dispose();
      return cabinet;
    }

    private readonly Dictionary<string, ElmCabinet> elmCabinets = new Dictionary<string, ElmCabinet>();
    private readonly Dictionary<string, KleCabinet> kleCabinets = new Dictionary<string, KleCabinet>();
  }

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

  public partial class ElmCabinet : Cabinet
  {
    public ElmCabinet(Engine engine, string referenceId, DirectoryInfo folder, IEngineOpenElmCabinetOptions options)
      : base(engine, referenceId, folder)
    {
      this.Options = options;
    }

    public IEngineOpenElmCabinetOptions Options { get; }
  }

  public partial class KleCabinet : Cabinet
  {
    public KleCabinet(Engine engine, string referenceId, DirectoryInfo folder, IEngineOpenCabinetOptions options)
      : base(engine, referenceId, folder)
    {
      this.Options = options;
    }

    public IEngineOpenCabinetOptions Options { get; }
  }
}
