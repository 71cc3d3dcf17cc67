/*
 * Defines the fixed-message events of a command's life: application exit, client release,
 * completion, deferral and error. Each one can be rebuilt from a Proto.Event or created locally.
 * The error event reduces an exception to an Error and prefers any CommandLineException among the
 * exceptions that Exceptions() yields, so the user sees the command-line parsing message.
 */
using System;
using System.Linq;
using Alririo;



namespace Quanotra.Swissdec.Transmitter
{
  /// <summary>
  /// Event signalling that the <b>command line</b> application should exit now.
  /// </summary>
  [Serializable]
  public class ApplicationExitingEvent : CommandEvent, IApplicationExitingEvent
  {
    public ApplicationExitingEvent(Proto.Event grpcEvent)
      : base(grpcEvent)
    {
    }

    public ApplicationExitingEvent(ICommand command)
      : base(command)
    {
    }

    public ApplicationExitingEvent(ICommandTarget cmdTarget)
      : base(cmdTarget)
    {
    }

    public override string Message
    {
      get { return "Server stopped."; }
    }

    public override EventMessageKind MessageKind
    {
      get { return EventMessageKind.Info; }
    }
  }

  /// <summary>
  /// Event signalling that the server application is releasing the client.
  /// </summary>
  public class ClientReleasedEvent : CommandEvent, IClientReleasedEvent
  {
    public ClientReleasedEvent(Proto.Event grpcEvent)
      : base(grpcEvent)
    {
    }

    public ClientReleasedEvent(CommandException e)
      : base(e)
    {
    }

    public ClientReleasedEvent(ICommand command)
      : base(command)
    {
    }

    /// <summary>
    /// The client shows this text when it is released, including when CreateErrorEvents releases it
    /// after a failure.
    /// </summary>
    public override string Message
    {
      get { return "Command forwarded to server..."; }
    }

    public override EventMessageKind MessageKind
    {
      get { return EventMessageKind.Info; }
    }
  }

  /// <summary>
  /// Event signalling that the command is completed.
  /// </summary>
  [Serializable]
  public class CommandCompletedEvent : CommandEvent, ICommandCompletedEvent
  {
    public CommandCompletedEvent(Proto.Event grpcEvent)
      : base(grpcEvent)
    {
    }

    public CommandCompletedEvent(ICommand command)
      : base(command)
    {
    }

    public override string Message
    {
      get { return "Completed."; }
    }

    public override EventMessageKind MessageKind => EventMessageKind.Info;
  }

  /// <summary>
  /// Event signalling that the command is being deferred to some other, probably external
  /// processing.
  /// </summary>
  [Serializable]
  public class CommandDeferredEvent : CommandEvent, ICommandDeferredEvent
  {
    public CommandDeferredEvent(Proto.Event grpcEvent)
      : base(grpcEvent)
    {
    }

    public CommandDeferredEvent(ICommand command)
      : base(command)
    {
    }

    public override string Message
    {
      get { return "Deferred."; }
    }

    public override EventMessageKind MessageKind
    {
      get { return EventMessageKind.Info; }
    }
  }

  /// <summary>
  /// Event signalling a command error.
  /// </summary>
  [Serializable]
  public class CommandErrorEvent : CommandEvent, ICommandErrorEvent
  {
    public CommandErrorEvent(Proto.Event grpcEvent)
      : base(grpcEvent)
    {
      // The error is read from the message's Error field, which the sending ToGrpc fills only for
      // CommandError events.
      this.Error = new Error(grpcEvent.Error.Type, grpcEvent.Error.Message, grpcEvent.Error.Details);
    }

    public CommandErrorEvent(ICommand command, Exception exception)
      : base(command)
    {
      this.Error = ToError(exception);
    }

    public CommandErrorEvent(CommandException e)
      : base(e)
    {
      // The wrapped inner exception is reported, not the CommandException itself.
      this.Error = ToError(e.InnerException);
    }

    public Error Error { get; }

    public Exception Exception => this.Error.Exception;

    public override string Message => $"ERROR: {this.ExceptionMessage}";

    public override EventMessageKind MessageKind => EventMessageKind.Error;

    private string ExceptionMessage
    {
      get
      {
        // Type holds the full type name, which is why a suffix test is used. For example,
        // Command.Execute wraps an InvalidCastException in a CommandLineException, so this event
        // shows that exception's Message, built by the options, while other errors show Details.
        return this.Error.Type.EndsWith("CommandLineException")
          ? this.Error.Message
          : this.Error.Details;
      }
    }

    private static Error ToError(Exception exception)
    {
      var commandLineException = TryGetCommandLineException(exception);
      // The flag records whether a CommandLineException was found; when none was, the original
      // exception is kept.
      return new Error(commandLineException, commandLineException is CommandLineException);
    }

    private static Exception TryGetCommandLineException(Exception ex)
    {
      // Takes the first CommandLineException that Exceptions() yields for ex and falls back to ex
      // itself.
      return ex.Exceptions().OfType<CommandLineException>().FirstOrDefault() ?? ex;
    }
  }
}
