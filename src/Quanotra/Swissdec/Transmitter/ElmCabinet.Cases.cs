using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using System.Xml.Linq;
using Alririo.Diagnostics;
using Elm.Storage.Files;
using Newtonsoft.Json;
using Quanotra.Swissdec.Services;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// The cases of an ELM cabinet: declared to the distributor of their configuration and polled on
  /// the task pool until each receiver has its result, then released and integrated as the
  /// cabinet's CompletionKind and ResultIntegrationServiceKind say. Case files are read and
  /// written under one lock.
  /// </summary>
  public partial class ElmCabinet
  {
    public ElmStore Store => this.store ??= new ElmStore(this.Folder);

    /// <summary>
    /// The state the cabinet moves a receiver to by itself, or null when it waits for the user.
    /// </summary>
    public static ElmReceiverState? AutoStep(ElmReceiverState state, CompletionKind completion, ResultIntegrationServiceKind integration)
    {
      return state == ElmReceiverState.ResultAvailable && completion == CompletionKind.Auto ? ElmReceiverState.CompletionReleaseStarted
        : state == ElmReceiverState.CompletionReleaseCompleted && integration == ResultIntegrationServiceKind.Auto ? ElmReceiverState.ResultIntegrated
        : null;
    }

    public ElmCase CreateCase(Command command, FileInfo declaration, IEnumerable<string> receivers, CaseSettings settings, bool test, string substituteSpec)
    {
      lock (this.gate)
      {
        var elmCase = new ElmCase
        {
          Settings = settings,
          Test = test,
          Substitutes = string.IsNullOrEmpty(substituteSpec) ? substituteSpec : this.LoadCase(new CaseReceiverSpec(substituteSpec).CasePath).JobKey,
          Receivers = receivers.Select(r => new ElmCaseReceiver { Name = r }).ToList(),
        };
        this.Store.Create(declaration, elmCase);
        command.RaiseLogEvent(this, $"Case {elmCase} created: {string.Join(", ", elmCase.Receivers.Select(r => r.Name))}");
        return elmCase;
      }
    }

    /// <summary>
    /// The active cases of another cabinet folder become new cases here, from Created on.
    /// </summary>
    public void MergeCases(Command command, DirectoryInfo source)
    {
      lock (this.gate)
      {
        foreach (var other in ElmStore.Cases(source))
        {
          var elmCase = new ElmCase
          {
            Settings = other.Configuration == null ? this.Options.DefaultCaseSettings : other.Settings,
            Test = other.Test,
            Substitutes = other.Substitutes,
            Receivers = other.Receivers.Select(r => new ElmCaseReceiver { Name = r.Name }).ToList(),
          };
          this.Store.Create(new FileInfo(Path.Combine(other.Folder.FullName, other.Declaration)), elmCase);
          command.RaiseLogEvent(this, $"Case {elmCase} merged from {other.Folder.FullName}");
        }
      }
    }

    /// <summary>
    /// Declares the Created cases now, and returns the polling of every case waiting for results.
    /// </summary>
    public Task RunCases(Command command)
    {
      lock (this.gate)
      {
        foreach (var elmCase in this.Store.ActiveCases().Where(c => c.Receivers.Any(r => r.State == ElmReceiverState.Created)))
        {
          this.Declare(command, elmCase);
        }
        return Task.WhenAll(this.Store.ActiveCases()
          .Where(c => c.Receivers.Any(r => r.State == ElmReceiverState.Declared))
          .Select(c => this.Poll(command, c.Path))
          .ToList());
      }
    }

    /// <summary>
    /// Runs the action on each receiver the specs name, and saves its case.
    /// </summary>
    public void Update(Command command, IEnumerable<string> specs, Action<ElmCase, ElmCaseReceiver> action)
    {
      lock (this.gate)
      {
        foreach (var spec in specs.Select(s => new CaseReceiverSpec(s)))
        {
          var elmCase = this.LoadCase(spec.CasePath);
          foreach (var receiver in spec.Receiver == null ? elmCase.Receivers : new List<ElmCaseReceiver> { elmCase.Receiver(spec.Receiver) })
          {
            action(elmCase, receiver);
            this.Store.Save(elmCase);
          }
        }
      }
    }

    /// <summary>
    /// Sends the completion release of the receiver to the distributor.
    /// </summary>
    public void Release(Command command, ElmCase elmCase, ElmCaseReceiver receiver)
    {
      this.SetState(command, elmCase, receiver, ElmReceiverState.CompletionReleaseStarted);
      var state = new ElmDistributor(elmCase.Configuration).ReleaseCompletion(elmCase.JobKey, receiver.Name);
      command.RaiseLogEvent(this, $"{elmCase.Path}:{receiver.Name} distributor: {state}");
      this.SetState(command, elmCase, receiver, ElmReceiverState.CompletionReleaseCompleted);
    }

    /// <summary>
    /// Sets the state, then takes the steps the cabinet takes by itself from there.
    /// </summary>
    public void SetState(Command command, ElmCase elmCase, ElmCaseReceiver receiver, ElmReceiverState state)
    {
      receiver.State = state;
      command.RaiseLogEvent(this, $"{elmCase.Path}:{receiver.Name} {state}");
      switch (AutoStep(state, this.Options.CompletionKind, this.Options.ResultIntegrationServiceKind))
      {
        case ElmReceiverState.CompletionReleaseStarted:
          this.Release(command, elmCase, receiver);
          break;
        case ElmReceiverState.ResultIntegrated:
          this.SetState(command, elmCase, receiver, ElmReceiverState.ResultIntegrated);
          break;
      }
    }

    /// <summary>
    /// A paused receiver is declared again, and its case polled anew.
    /// </summary>
    public void Resume(Command command, ElmCase elmCase, ElmCaseReceiver receiver)
    {
      if (receiver.State == ElmReceiverState.Paused)
      {
        this.SetState(command, elmCase, receiver, ElmReceiverState.Declared);
        this.Store.Save(elmCase);
        this.Poll(command, elmCase.Path).ToObservable().Subscribe(_ => { }, e => command.RaiseLogEvent(this, e.Message, EventMessageKind.Error));
      }
    }

    public void DeleteCase(Command command, Guid id)
    {
      lock (this.gate)
      {
        var elmCase = this.Store.Find(id);
        this.Store.Delete(elmCase);
        command.RaiseLogEvent(this, $"Case {elmCase} deleted");
      }
    }

    /// <summary>
    /// Moves the cases whose receivers are all done to stowed/.
    /// </summary>
    public void StowCases(Command command)
    {
      lock (this.gate)
      {
        foreach (var elmCase in this.Store.ActiveCases().Where(c => c.Receivers.All(r => r.IsDone)))
        {
          this.Store.Stow(elmCase);
          command.RaiseLogEvent(this, $"Case {elmCase} stowed");
        }
      }
    }

    /// <summary>
    /// One line per case and receiver.
    /// </summary>
    public IEnumerable<string> Summary()
    {
      lock (this.gate)
        return this.Store.ActiveCases().Concat(this.Store.StowedCases())
          .SelectMany(c => c.Receivers.Select(r => $"{c.Path} {c.Id} {r.Name}: {r.State}{(r.ResultFile == null ? "" : " " + r.ResultFile)}"))
          .ToList();
    }

    /// <summary>
    /// The cabinet status as JSON: its cases (the first count), receivers and states; full adds
    /// the result files' paths.
    /// </summary>
    public string Status(bool full, int? count)
    {
      lock (this.gate)
      {
        var cases = this.Store.ActiveCases().Concat(this.Store.StowedCases()).Take(count ?? int.MaxValue);
        return JsonConvert.SerializeObject(new
        {
          Cabinet = this.Folder.FullName,
          Cases = cases.Select(c => new
          {
            c.Path,
            c.Id,
            c.Test,
            Configuration = c.Configuration.ToString(),
            c.JobKey,
            Receivers = c.Receivers.Select(r => new
            {
              r.Name,
              State = r.State.ToString(),
              ResultFile = full && r.ResultFile != null ? Path.Combine(c.Folder.FullName, r.ResultFile) : null,
            }),
          }),
        }, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
      }
    }

    public ElmCase LoadCase(string path)
    {
      return this.Store.Load(path) ?? throw new InvalidOperationException($"No case '{path}' in ELM cabinet '{this.ReferenceId}'");
    }

    private void Declare(Command command, ElmCase elmCase)
    {
      var declaration = XDocument.Load(Path.Combine(elmCase.Folder.FullName, elmCase.Declaration)).Root;
      command.RaiseConfigurationInfoEvents(this, elmCase.Configuration, elmCase.Configuration.CurrentVersion());
      elmCase.JobKey = new ElmDistributor(elmCase.Configuration).DeclareSalary(declaration, elmCase.Receivers.Select(r => r.Name), elmCase.Test, elmCase.Substitutes);
      command.RaiseLogEvent(this, $"Case {elmCase} declared: job {elmCase.JobKey}");
      foreach (var receiver in elmCase.Receivers)
      {
        this.SetState(command, elmCase, receiver, ElmReceiverState.Declared);
      }
      this.Store.Save(elmCase);
    }

    /// <summary>
    /// Polls the case on the task pool at its rate's interval until no receiver waits for its
    /// result, or until the rate's timeout pauses (or fails) those still waiting. A case polled
    /// already is not polled twice.
    /// </summary>
    private Task Poll(Command command, string path)
    {
      lock (this.gate)
      {
        if (this.polls.TryGetValue(path, out var running))
          return running;

        var polling = SwissdecSettings.Current.ElmPolling[this.LoadCase(path).PollingRate];
        var deadline = DateTime.UtcNow.AddSeconds(polling.Timeout);
        var task = Task.Run(async () =>
        {
          try
          {
            do
              await Task.Delay(TimeSpan.FromSeconds(polling.Interval));
            while (this.PollOnce(command, path, deadline));
          }
          finally
          {
            lock (this.gate)
              this.polls.Remove(path);
          }
        });
        this.polls[path] = task;
        return task;
      }
    }

    /// <summary>
    /// True while receivers of the case still wait for their result.
    /// </summary>
    private bool PollOnce(Command command, string path, DateTime deadline)
    {
      lock (this.gate)
      {
        var elmCase = this.Store.Load(path);
        var waiting = elmCase?.Receivers.Where(r => r.State == ElmReceiverState.Declared).ToList();
        if (waiting == null || waiting.Count == 0)
          return false;

        var distributor = new ElmDistributor(elmCase.Configuration);
        var states = distributor.GetStatus(elmCase.JobKey);
        TraceMT.WriteLine($"#### ElmCabinet.PollOnce({path}) {string.Join(", ", states)}");
        foreach (var receiver in waiting.Where(r => states.GetValueOrDefault(r.Name) == "ResultAvailable"))
        {
          receiver.ResultFile = $"{receiver.Name}.result.xml";
          var result = distributor.GetResult(elmCase.JobKey, receiver.Name);
          result.Save(Path.Combine(elmCase.Folder.FullName, receiver.ResultFile));
          command.RaiseLogEvent(this, $"{elmCase.Path}:{receiver.Name} result file path = \"{Path.Combine(elmCase.Folder.FullName, receiver.ResultFile)}\"");
          // A cabinet opened with --port also sends each result to its consumer.
          this.Consumer?.Send(Quanotra.Swissdec.Consumer.ElmMessage.Create($"{elmCase.Path}:{receiver.Name}", result.ToString()));
          this.SetState(command, elmCase, receiver, ElmReceiverState.ResultAvailable);
        }

        waiting = waiting.Where(r => r.State == ElmReceiverState.Declared).ToList();
        var timedOut = waiting.Count > 0 && DateTime.UtcNow >= deadline;
        if (timedOut)
        {
          var pause = elmCase.PollingStrategy == PollingStrategyKind.PauseOnTimeout;
          foreach (var receiver in waiting)
          {
            this.SetState(command, elmCase, receiver, pause ? ElmReceiverState.Paused : ElmReceiverState.Failed);
          }
          this.Store.Save(elmCase);
          if (!pause)
            throw new TimeoutException($"Polling timeout: {string.Join(", ", waiting.Select(r => $"{elmCase.Path}:{r.Name}"))}");
          command.RaiseLogEvent(this, $"Polling paused: {string.Join(", ", waiting.Select(r => $"{elmCase.Path}:{r.Name}"))} (resume with notify --rsm)", EventMessageKind.Warn);
          return false;
        }
        this.Store.Save(elmCase);
        return waiting.Count > 0;
      }
    }

    private readonly object gate = new object();
    private readonly Dictionary<string, Task> polls = new Dictionary<string, Task>();
    private ElmStore store;
  }
}
