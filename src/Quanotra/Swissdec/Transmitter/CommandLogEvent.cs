using System;


namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Event signalling generic command log message..
  /// </summary>
  [Serializable]
  public class CommandLogEvent : CommandEvent, ICommandLogEvent
  {
    /// <summary>
    /// Message text and kind are taken from the received gRPC event.
    /// </summary>
    public CommandLogEvent(Proto.Event grpcEvent)
      : base(grpcEvent)
    {
      this.Message = grpcEvent.Message;
      this.MessageKind = grpcEvent.MessageKind;
    }

    public CommandLogEvent(ICommand command, string message, EventMessageKind messageKind = EventMessageKind.Info)
      : base(command)
    {
      this.Message = message;
      this.MessageKind = messageKind;
    }

    public override string Message { get; }

    /// <summary>
    /// Gets the message kind of the log event.
    /// </summary>
    public override EventMessageKind MessageKind { get; } = EventMessageKind.Info;

    /// <summary>
    /// Returns only the message text, without the command name that the base adds.
    /// </summary>
    public override string ToString()
    {
      return this.Message;
    }
  }
}
