/*
 * Defines the base for events raised about a command, which carry the command's context and a
 * message that defaults to the command name, and maps these events to and from gRPC Proto.Event
 * messages. ToGrpc flattens an event into a Proto.Event tagged with an EventType. On the receiving
 * side, Convert picks the matching event class from that type, and its gRPC constructor rebuilds
 * the id and context from the message. Only the seven event classes listed in the two switches can
 * cross the wire, and any other type throws NotImplementedException.
 */
using System;
using Alririo;
using Grpc.Core;



namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Base type for command messages with a given 'MessageType'.
  /// </summary>
  [Serializable]
  public class CommandEvent : Entity, ICommandEvent
  {

    public CommandEvent(global::Quanotra.Swissdec.Transmitter.Proto.Event grpcEvent)
      : base(grpcEvent.EntityId())
    {
      // Context strings arrive as they were sent, so a null that ToGrpc sent comes back as an
      // empty string.
      this.CommandContext = new CommandContext(grpcEvent.CommandContext);
    }

    public CommandEvent(ICommand command)
      : this(new CommandContext(command))
    {
    }

    public CommandEvent(ICommandTarget cmdTarget)
      : this(new CommandContext(cmdTarget))
    {
    }

    public CommandEvent(CommandException e)
      : this(e.CommandContext)
    {
    }

    public CommandEvent(ICommandContext commandContext)
    {
      this.CommandContext = commandContext;
    }

    public ICommandContext CommandContext { get; }

    public string CommandName { get { return this.CommandContext.CommandName; } }

    public virtual string Message { get { return this.CommandName; } }

    public virtual EventMessageKind MessageKind { get { return EventMessageKind.Default; } }

    public override string ToString()
    {
      return $"{this.CommandName} -- {this.Message}";
    }
  }


  public static class GrpcServerApplicationMessageAdapter
  {
    public static Proto.Event ToGrpc(this ApplicationExitingEvent self)
      => self.ToGrpc(Proto.EventType.ApplicationExiting);

    public static Proto.Event ToGrpc(this ClientReleasedEvent self)
      => self.ToGrpc(Proto.EventType.ClientReleased);

    public static Proto.Event ToGrpc(this CommandCompletedEvent self)
      => self.ToGrpc(Proto.EventType.CommandCompleted);

    /// <summary>
    /// Nulls become empty strings because generated protobuf string fields do not accept null. A
    /// context built from a command target, for example, is sent with an empty id and name.
    /// </summary>
    public static Proto.CommandContext ToGrpc(this ICommandContext self)
      => new Proto.CommandContext
      {
        SourceId = self.SourceId ?? string.Empty,
        CommandId = self.CommandId ?? string.Empty,
        CommandName = self.CommandName ?? string.Empty
      };

    public static Proto.Event ToGrpc(this CommandDeferredEvent self)
      => self.ToGrpc(Proto.EventType.CommandDeferred);

    public static Proto.Event ToGrpc(this CommandErrorEvent self)
    {
      var result = self.ToGrpc(Proto.EventType.CommandError);
      // Type is the runtime type's full name, for example
      // Quanotra.Swissdec.Transmitter.CommandLineException, and CommandErrorEvent later matches it
      // by suffix.
      result.Error = new Proto.Error
      {
        Type = self.Error.Exception.GetType().ToString(),
        Message = self.Error.Message,
        Details = self.Error.Details
      };
      return result;
    }

    /// <summary>
    /// EventId uses the default hyphenated Guid format, which EntityId parses back on the receiving
    /// side.
    /// </summary>
    public static Proto.Event ToGrpc(this CommandEvent self, Proto.EventType eventType)
      => new Proto.Event
      {
        EventId = self.EntityId.ToString(),
        CommandContext = self.CommandContext.ToGrpc(),
        Message = self.Message ?? string.Empty,
        MessageKind = self.MessageKind,
        EventType = eventType
      };

    public static Proto.Event ToGrpc(this CommandLogEvent self)
      => self.ToGrpc(Proto.EventType.CommandLog);

    public static Proto.Event ToGrpc(this KleUiClosedEvent self)
      => self.ToGrpc(Proto.EventType.KleUiClosed);

    public static Guid EntityId(this Proto.Event self)
      => Guid.Parse(self.EventId);

    public static ICommandEvent Convert(this Proto.Event self)
    {
      switch (self.EventType)
      {
        case Proto.EventType.ClientReleased: return new ClientReleasedEvent(self);
        case Proto.EventType.CommandDeferred: return new CommandDeferredEvent(self);
        case Proto.EventType.CommandCompleted: return new CommandCompletedEvent(self);
        case Proto.EventType.CommandError: return new CommandErrorEvent(self);
        case Proto.EventType.CommandLog: return new CommandLogEvent(self);
        case Proto.EventType.ApplicationExiting: return new ApplicationExitingEvent(self);
        case Proto.EventType.KleUiClosed: return new KleUiClosedEvent(self);
        // Any EventType without a case here throws, so this method never drops a message without
        // notice.
        default: throw new NotImplementedException(self.EventType.ToString());
      }
    }

    public static Proto.Event Convert(this ICommandEvent self)
    {
      switch (self)
      {
        case ClientReleasedEvent x: return x.ToGrpc();
        case CommandDeferredEvent x: return x.ToGrpc();
        case CommandCompletedEvent x: return x.ToGrpc();
        case CommandErrorEvent x: return x.ToGrpc();
        case CommandLogEvent x: return x.ToGrpc();
        case ApplicationExitingEvent x: return x.ToGrpc();
        case KleUiClosedEvent x: return x.ToGrpc();
        default: throw new NotImplementedException(self.GetType().ToString());
      }
    }
  }
}
