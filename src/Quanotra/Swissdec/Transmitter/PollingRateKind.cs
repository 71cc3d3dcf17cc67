/*
 * Polling rates; SwissdecSettings.ElmPolling gives each its interval and timeout in seconds.
 */
namespace Quanotra.Swissdec.Transmitter
{
  public enum PollingRateKind
  {
    Fast = 1,
    Standard = 2,
  }
}
