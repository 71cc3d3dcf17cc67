namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// How a case is sent: its service configuration and how its results are polled; a polling
  /// kind not given is the standard rate with an error on timeout.
  /// </summary>
  public class CaseSettings
  {
    public CaseSettings(Configuration configuration)
      : this(configuration, null, null)
    {
    }

    public CaseSettings(Configuration configuration, PollingStrategyKind? pollingStrategy, PollingRateKind? pollingRate)
    {
      this.Configuration = configuration;
      this.PollingStrategy = pollingStrategy ?? PollingStrategyKind.ErrorOnTimeout;
      this.PollingRate = pollingRate ?? PollingRateKind.Standard;
    }

    public Configuration Configuration { get; }

    public PollingStrategyKind PollingStrategy { get; }

    public PollingRateKind PollingRate { get; }
  }
}
