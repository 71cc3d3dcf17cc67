/*
 * A cabinet that keeps the options it was opened with; its Mibelio part adds the KLE service.
 */
using System.IO;

namespace Quanotra.Swissdec.Transmitter
{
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
