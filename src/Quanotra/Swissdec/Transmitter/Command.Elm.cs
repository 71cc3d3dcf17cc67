using System;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace Quanotra.Swissdec.Transmitter
{
  public abstract partial class Command
  {
    /// <summary>
    /// Ends an ELM cabinet command: with run (or wait) its cases are run; with wait the command
    /// completes once their polling ends, else the client is released and the polling goes on in
    /// the server. The status file, when asked for, is written as the client sees the end.
    /// </summary>
    protected void FinishElm(ElmCabinet cabinet, ElmCabinetCommandOptions options, bool run = false)
    {
      if (!(run || options.Run || options.Wait))
      {
        this.WriteElmStatus(cabinet, options);
        this.RaiseCompleted(cabinet);
        return;
      }

      var polling = cabinet.RunCases(this);
      if (!options.Wait)
      {
        this.WriteElmStatus(cabinet, options);
        this.RaiseLogEvent(cabinet, "Polling goes on in the server");
        this.ReleaseClient(cabinet);
      }
      polling.ToObservable().Subscribe(
        _ => { },
        e => this.RaiseError(cabinet, e),
        () =>
        {
          if (options.Wait)
            this.WriteElmStatus(cabinet, options);
          this.RaiseCompleted(cabinet);
        });
    }

    protected void WriteElmStatus(ElmCabinet cabinet, ElmCabinetCommandOptions options)
    {
      var location = this.CreateStoreFile(options.StatusPath, cabinet.Folder.FullName);
      if (location != null)
      {
        File.WriteAllText(location.FullName, cabinet.Status(options.FullStatus, options.StatusCount));
        this.RaiseEvent(cabinet, this.CreateFileLocationEvents("Status", location));
      }
    }
  }
}
