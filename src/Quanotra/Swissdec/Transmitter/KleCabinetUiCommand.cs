using System;
using System.Diagnostics;

namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Starts the KLE UI program of the settings for the cabinet, giving it the transmitter's
  /// address and the cabinet reference; what it prints comes back as log lines, and when it ends
  /// KleUiClosedEvent is broadcast and the command completes.
  /// </summary>
  public class KleCabinetUiCommand : Command
  {
    public KleCabinetUiCommand(IKleCabinetUiOptions options, Guid targetId)
      : base(options, targetId)
    {
    }

    protected override void DoExecute(ICommandTarget target)
    {
      var cabinet = (KleCabinet)target;
      var options = (IKleCabinetUiOptions)this.Options;
      var transmitterUri = options.TransmitterUri ?? Application.Current.Uri;
      var startInfo = new ProcessStartInfo(SwissdecSettings.Current.GetKleUiPath())
      {
        UseShellExecute = false,
        RedirectStandardOutput = true,
        RedirectStandardError = true,
      };
      startInfo.ArgumentList.Add(transmitterUri.ToString());
      startInfo.ArgumentList.Add(cabinet.ReferenceId);

      var process = new Process { StartInfo = startInfo, EnableRaisingEvents = true };
      process.OutputDataReceived += (_, e) => { if (e.Data != null) this.RaiseLogEvent(target, e.Data); };
      process.ErrorDataReceived += (_, e) => { if (e.Data != null) this.RaiseLogEvent(target, e.Data, EventMessageKind.Error); };
      process.Exited += (_, e) =>
      {
        // Waits for the end of its output, so that every line is sent before the close.
        process.WaitForExit();
        target.CommandEventBus.OnNext(new KleUiClosedEvent(target));
        this.RaiseCompleted(target);
        process.Dispose();
      };

      process.Start();
      this.RaiseLogEvent(target, $"KLE UI started: {startInfo.FileName} {transmitterUri} {cabinet.ReferenceId}");
      process.BeginOutputReadLine();
      process.BeginErrorReadLine();
    }
  }
}
