namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Event signalling that the KLE UI has been closed.
  /// </summary>
  public class KleUiClosedEvent : CommandEvent, IBroadcastedEvent
  {
    /// <summary>
    /// Rebuilt from gRPC with the fixed text; the received message is not used.
    /// </summary>
    public KleUiClosedEvent(Proto.Event grpcEvent)
      : base(grpcEvent)
    {
    }

    /// <summary>
    /// Raised by a target, so its context has no command id or name.
    /// </summary>
    public KleUiClosedEvent(ICommandTarget cmdTarget)
      : base(cmdTarget)
    {
    }

    public override string Message
    {
      get { return "KLE UI Closed."; }
    }

    public override EventMessageKind MessageKind
    {
      get { return EventMessageKind.Info; }
    }
  }
}
