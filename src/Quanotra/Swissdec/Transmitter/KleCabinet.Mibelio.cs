using Quanotra.Swissdec.Services;

namespace Quanotra.Swissdec.Transmitter
{
  public partial class KleCabinet
  {
    /// <summary>
    /// The KLE service on the cabinet folder, set when the cabinet opens.
    /// </summary>
    public MibelioService Mibelio { get; set; }

    public override void Dispose()
    {
      this.Mibelio?.Dispose();
      base.Dispose();
    }
  }
}
