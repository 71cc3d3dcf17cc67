namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// What a timed-out poll does to a case receiver.
  /// </summary>
  public enum PollingStrategyKind
  {
    PauseOnTimeout = 1,
    ErrorOnTimeout = 2,
  }
}
