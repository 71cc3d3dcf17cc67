using Mibelio.Api;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Reactive.Linq;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// kle NAME [ARGS-FILE] [-j]: runs a command or a query of the cabinet's KLE API. A command's
  /// argument is a JSON file (with -j the JSON itself), a query's is passed as it is.
  /// </summary>
  public class MibelioCommand : Command
  {
    public MibelioCommand(IKleOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var api = ((KleCabinet)target).Mibelio.Api;
      var verb = this.Options.CommandVerb;
      var argument = this.Options.Arguments.FirstOrDefault();

      if (APICommunication.GetQueries().Contains(verb))
      {
        this.Disposable.Add(api.RunQuery(verb, argument == null ? null : new object[] { argument })
          .ToList()
          .Subscribe(
            results =>
            {
              this.RaiseLogEvent(target, results.Select(result => JsonConvert.SerializeObject(result, Formatting.Indented)));
              this.RaiseCompleted(target);
            },
            e => this.RaiseError(target, e)));
        return;
      }

      var json = argument == null || ((IKleOptions)this.Options).Json == true
        ? argument
        : File.ReadAllText(Path.Combine(this.Options.CurrentWorkingDirectory, argument));

      // A command without a string overload (Save) takes its typed parameter.
      var methods = typeof(Commands).GetMethods().Where(m => m.Name == verb).ToArray();
      var args = json == null || methods.Any(m => m.GetParameters().Single().ParameterType == typeof(string))
        ? json
        : JsonConvert.DeserializeObject(json, methods.Single().GetParameters().Single().ParameterType);

      this.Disposable.Add(api.GetNotifications()
        .Where(n => n is CommandExecuted executed && executed.Name == verb || n is RollbackExecuted rolledBack && rolledBack.Name == verb)
        .FirstAsync()
        .Subscribe(notification =>
        {
          if (notification is RollbackExecuted rollback)
          {
            this.RaiseLogEvent(target, $"{verb}: rolled back", EventMessageKind.Error);
            this.RaiseError(target, rollback.Error.Exception);
          }
          else
          {
            this.RaiseLogEvent(target, $"{verb}: executed");
            this.RaiseCompleted(target);
          }
        }));

      api.RunCommand(verb, args);
    }
  }
}
