/*
 * Binds an ELM cabinet to its open options, which its case code reads for completion, integration
 * and case defaults.
 */
using System.IO;

namespace Quanotra.Swissdec.Transmitter
{
  public partial class ElmCabinet : Cabinet
  {
    public ElmCabinet(Engine engine, string referenceId, DirectoryInfo folder, IEngineOpenElmCabinetOptions options)
      : base(engine, referenceId, folder)
    {
      this.Options = options;
    }

    public IEngineOpenElmCabinetOptions Options { get; }
  }
}
