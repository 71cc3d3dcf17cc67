using System;
using System.Collections.Generic;
using System.Linq;
using Alririo;
using Alririo.CommandLine;
using Alririo.Diagnostics;
using Alririo.Net;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Alririo.Reactive.Linq;
using System.Reactive.Concurrency;
using Quanotra.Swissdec.Storage;
using Elm.Storage.Files;
using System.IO;



namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Base class for executable commands.
  /// A command defines the message exchange between one client and (possibly multiple) server side
  /// component. 
  /// (1) Each command possesses exactly one <see cref="ICommand.TargetId"/> which is used to filter
  /// received commands. This pattern is similar to HTTP, where each request is associated with
  /// some target (e.g. as defined by a URI).
  /// (2) Each command also possesses exactly one <see cref="ICommand.SourceId"/> used to identify the sender
  /// of a given command.
  /// </summary>
  public abstract partial class Command : Entity, ICommand
  {
    /// <summary>
    /// Creates a new instance of the <see cref="Command"/> class
    /// </summary>
    /// <param name="options">The command line options.</param>
    /// <param name="targetId">The <see cref="ICommand.TargetId"/>.</param>
    public Command(ICommandOptions options, Guid targetId)
      : base(Guid.Parse(options.CommandId))
    {  // 'EntityId' derives from 'CommandId' rather than vice versa!
      this.Options = options;
      this.TargetId = targetId;
    }

    public ICommandOptions Options { get; }

    protected CompositeDisposable Disposable { get; } = new CompositeDisposable();

    public Guid TargetId { get; }

    public string SourceId
    {
      get { return this.Options.SourceId; }
    }

    public string Name
    {
      get { return this.Options.CommandPrefix; }
    }

    /// <summary>
    /// Any exception from DoExecute is turned into error events on the target's event bus, so
    /// Execute itself does not throw to the bus subscriber.
    /// </summary>
    public void Execute(ICommandTarget target)
    {
      // Launches a debugger only when requested and none is attached, so an already attached
      // session is not disturbed.
      if (this.Options.LaunchDebugger
        && System.Diagnostics.Debugger.IsAttached == false)
      {
        System.Diagnostics.Debugger.Launch();
      }

      try
      {
        // An InvalidCastException during execution is treated as a bad command line, so the error
        // event carries the extended parsing message.
        try
        {
          this.DoExecute(target);
        }
        catch (InvalidCastException e)
        {
          throw new CommandLineException(this.Options, e);
        }
      }
      catch (Exception e)
      {
        this.RaiseError(target, e);
      }
    }

    protected abstract void DoExecute(ICommandTarget target);

    /// <summary>
    /// Runs the action once, on the first completed event for this command only; FirstAsync ends
    /// the subscription after that.
    /// </summary>
    public void ContinueWith(ICommandTarget previousTarget, Action action)
    {
      // The subscription is not stored, so it lives until a matching completed event arrives or
      // the event bus completes.
      previousTarget.CommandEventBus.OfType<ICommandCompletedEvent>()
        .Where(evt => evt.CommandEntityId() == this.EntityId)
        .FirstAsync()
        .Subscribe(_ => action());
    }

    public void ReleaseClient(ICommandTarget target)
    {
      this.RaiseEvent(target, this.CreateReleaseClientEvents());
    }

    public void RaiseDeferred(ICommandTarget target)
    {
      this.RaiseEvent(target, this.CreateCommandDeferredEvents());
    }

    public void RaiseCompleted(ICommandTarget target)
    {
      this.RaiseEvent(target, this.CreateCommandCompletedEvents());
    }
    
    public void RaiseError(ICommandTarget target, Exception e)
    {
      this.RaiseEvent(target, this.CreateCommandErrorEvents(e));
    }

    public void RaiseLogEvent(ICommandTarget target, params string[] messages)
    {
      this.RaiseLogEvent(target, messages.AsEnumerable());
    }

    public void RaiseLogEvent(ICommandTarget target, IEnumerable<string> messages)
    {
      this.RaiseEvent(target, this.CreateCommandLogEvents(messages));
    }

    public void RaiseLogEvent(ICommandTarget target, string message, EventMessageKind messageKind)
    {
      var evt = new CommandLogEvent(this, message, messageKind);
      this.RaiseEvent(target, evt);
    }

    public void RaiseLogError(ICommandTarget target, Exception e)
    {
      // A null exception raises nothing, which lets connection states without an error pass
      // through.
      if (e != null)
      {
        this.RaiseLogEvent(target, string.Join(Environment.NewLine, e.FormatMessageTree()), EventMessageKind.Error);
      }
    }

    public void RaiseLogConnectionState(ICommandTarget target, IConnectionState state)
    {
      // Offline or unknown states (IsOnline not true) are logged as errors, followed by any
      // exception the state carries.
      this.RaiseLogEvent(target, state.ToString(), state.IsOnline == true ? EventMessageKind.Info : EventMessageKind.Error);
      this.RaiseLogError(target, state.Exception);
    }

    public void RaiseEvent(ICommandTarget target, ICommandEvent evt)
    {
      TraceMT.WriteLine("#### Command.RaiseEvent({0})", evt.ToStringInline());
      target.CommandEventBus.OnNext(evt);
    }

    public void RaiseEvent(ICommandTarget target, IEnumerable<ICommandEvent> events)
    {
      // Events are raised one by one in order; lazily built sequences are evaluated here.
      events.ForEach(e => this.RaiseEvent(target, e));
    }

    public void RaiseConfigurationInfoEvents(ICommandTarget target, Configuration configuration, decimal version)
    {
      var target_hint = configuration.GetSwissdecTargetHint(version);
      var proxy_hint = configuration.GetSwissdecProxyHint(version);
      this.RaiseLogEvent(target, target_hint, EventMessageKind.Warn);
      this.RaiseLogEvent(target, proxy_hint, EventMessageKind.Warn);
    }

    public override string ToString()
    {
      return $"{this.Name} - {base.ToString()}";
    }

    /// <summary>
    /// Releases everything added to Disposable by derived commands.
    /// </summary>
    public void Dispose()
    {
      TraceMT.WriteLine($">> {GetType().Name}.Dispose()");

      Disposable.Dispose();

      TraceMT.WriteLine($"<< {GetType().Name}.Dispose()");
    }

    /// <summary>
    /// Each source item becomes a batch of command-specific events; empty batches are dropped. An
    /// error becomes error events and completion becomes the factory's events, both as ordinary
    /// items, so the returned observable never signals OnError or OnCompleted itself.
    /// </summary>
    protected IObservable<IEnumerable<ICommandEvent>> ToEvents<T>(IObservable<T> source, Func<IEnumerable<ICommandEvent>> completionEventsFactory)
    {
      return Observable.Create<IEnumerable<ICommandEvent>>(
        observer => source
          .Do(x =>
          {
            // ToArray evaluates the override once, so Any and OnNext see the same events.
            var events = this.CreateCommandSpecificEvents(x).ToArray();
            if (events.Any())
            {
              observer.OnNext(events);
            }
          })
          .OnError(e => observer.OnNext(this.CreateCommandErrorEvents(e)))
          .OnCompleted(() => observer.OnNext(completionEventsFactory()))
          .Subscribe());
    }

    /// <summary>
    /// Template method to be overriden by derived classes to create Generate command specific
    /// events.
    /// </summary>
    /// <typeparam name="T">Type of event to create.</typeparam>
    /// <param name="x">The event data.</param>
    /// <returns>The collection of <see cref="ICommandEvent"/>'s</returns>
    protected virtual IEnumerable<ICommandEvent> CreateCommandSpecificEvents<T>(T x)
    {
      return Enumerable.Empty<ICommandEvent>();
    }

    /// <summary>
    /// Releases the client application. In client/server commands, this method releases the
    /// client command line, while is is still handled by the server.
    /// </summary>
    /// <returns>The collection of command completed events to send.</returns>
    protected virtual IEnumerable<ICommandEvent> CreateReleaseClientEvents()
    {
      yield return new ClientReleasedEvent(this);
    }

    /// <summary>
    /// Creates an event which signals that the command is being deferred to some other
    /// command
    /// handling endpoint. This can either occur in the server - by starting this second
    /// command
    /// targeting another event bus - or in the client by forwarding the command to the
    /// server.
    /// Even if not deferred, this can be used by the client to indicate that the command
    /// target
    /// is listening to commands.
    /// </summary>
    /// <returns>The result command event.</returns>
    protected virtual IEnumerable<ICommandEvent> CreateCommandDeferredEvents()
    {
      yield return new CommandDeferredEvent(this);
    }

    /// <summary>
    /// Creates an event which signals successful command completition.
    /// </summary>
    /// <returns>The result command event.</returns>
    protected virtual IEnumerable<ICommandEvent> CreateCommandCompletedEvents()
    {
      yield return new CommandCompletedEvent(this);
    }

    /// <summary>
    /// Creates a set of events which signal a command error.
    /// </summary>
    /// <param name="e">The error which occurred.</param>
    /// <returns>The result command events.</returns>
    protected virtual IEnumerable<ICommandEvent> CreateCommandErrorEvents(Exception e)
    {
      yield return new CommandErrorEvent(this, e);
    }

    /// <summary>
    /// Creates a set of events which carry command generic log messages.
    /// </summary>
    /// <param name="messages">The log messages.</param>
    /// <returns>The result command events.</returns>
    protected virtual IEnumerable<ICommandEvent> CreateCommandLogEvents(params string[] messages)
    {
      return this.CreateCommandLogEvents(messages.AsEnumerable());
    }

    /// <summary>
    /// Creates a set of events which carry command generic log messages.
    /// </summary>
    /// <param name="messages">The log messages.</param>
    /// <returns>The result command events.</returns>
    protected virtual IEnumerable<ICommandEvent> CreateCommandLogEvents(IEnumerable<string> messages)
    {
      return messages.Select(message => new CommandLogEvent(this, message));
    }

    /// <summary>
    /// A null location yields no events rather than a log line.
    /// </summary>
    protected IEnumerable<ICommandEvent> CreateFileLocationEvents(string header, IStoreLeafLocation location)
    {
      if (location == null)
      {
        return Enumerable.Empty<ICommandEvent>();
      }
      else
      {
        return this.CreateFilePathEvents(header, location.FullName);
      }
    }

    protected IEnumerable<ICommandEvent> CreateFilePathEvents(string header, string path)
    {
      // A null or empty path yields no events.
      if (string.IsNullOrEmpty(path))
      {
        return Enumerable.Empty<ICommandEvent>();
      }
      else
      {
        return this.CreateCommandLogEvents($"{header} file path = \"{path}\"");
      }
    }

    protected IStoreLeafLocation CreateStoreFile(string filePath, string defaultDirectory = null, string defaultExtension = null)
    {
      var fileInfo = CreateFile(filePath, defaultDirectory, defaultExtension);
      // Returns null when no file could be created.
      return fileInfo == null ? null : new StoreLeafLocation(fileInfo);
    }
  }
}
