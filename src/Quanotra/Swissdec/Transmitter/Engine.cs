/*
 * Holds the open ELM and KLE cabinets in two dictionaries keyed by reference id, so commands can
 * register, find and close them by that id, along with the linked consumer and the command
 * scheduler. Registration, lookup and removal all lock on the ELM dictionary; Dispose disposes
 * every open cabinet, then the consumer, then the base target.
 */
using System;
using System.Collections.Generic;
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
      // The ELM dictionary is the one lock for both dictionaries, so the KLE dictionary is
      // iterated under it too.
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
        // On a duplicate id the new cabinet is disposed and the one already open stays, e.g.
        // registering 'a' twice keeps the first.
        if (!cabinets.TryAdd(referenceId, cabinet))
        {
          cabinet.Dispose();
          throw new InvalidOperationException($"{kind} cabinet '{referenceId}' is already open");
        }
      }
    }

    private T Remove<T>(Dictionary<string, T> cabinets, string referenceId, string kind) where T : IDisposable
    {
      // Find throws for an unknown id before anything is removed; lookup and removal take the lock
      // in two separate steps.
      T cabinet = Find(cabinets, referenceId, kind);
      lock (this.elmCabinets)
        cabinets.Remove(referenceId);
      // The cabinet is disposed outside the lock and still returned, so callers can read its
      // ReferenceId and Folder for their log line.
      cabinet.Dispose();
      return cabinet;
    }

    private readonly Dictionary<string, ElmCabinet> elmCabinets = new Dictionary<string, ElmCabinet>();
    private readonly Dictionary<string, KleCabinet> kleCabinets = new Dictionary<string, KleCabinet>();
  }
}
