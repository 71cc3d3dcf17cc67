#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Quanotra.Swissdec.Transmitter.Proto {

  #region Enums
  /// <summary>
  /// Numbers are what goes over the wire, so changing or reusing one breaks peers built from the
  /// older schema; new kinds need fresh numbers. Zero is the proto3 default, so an event whose type
  /// was never set reads as ClientReleased. A value a newer peer sends that is not listed here
  /// still arrives as its raw number.
  /// </summary>
  public enum EventType {
    /// <summary>
    /// Typically emitted when the swissdec dispatcher
    /// stops using the transmitter.
    /// </summary>
    [pbr::OriginalName("CLIENT_RELEASED")] ClientReleased = 0,
    /// <summary>
    /// A command was cancelled because the command process could not be started in the alotted time
    /// </summary>
    [pbr::OriginalName("COMMAND_DEFERRED")] CommandDeferred = 1,
    /// <summary>
    /// A command was completed successfully.
    /// </summary>
    [pbr::OriginalName("COMMAND_COMPLETED")] CommandCompleted = 2,
    /// <summary>
    /// A command was interrupted in a bad way, e.g. due to 
    /// a soap error, or a signal.
    /// </summary>
    [pbr::OriginalName("COMMAND_ERROR")] CommandError = 3,
    /// <summary>
    /// The helper command logged something interesting.
    /// </summary>
    [pbr::OriginalName("COMMAND_LOG")] CommandLog = 4,
    /// <summary>
    /// This transmitter is about to exit and will never respond
    /// to future commands. The client is expected to create
    /// another transmitter at the next opportunity.
    /// </summary>
    [pbr::OriginalName("TRANSMITTER_EXITING")] TransmitterExiting = 5,
    /// <summary>
    /// The transmitter process crashed in a terrible way.
    /// If this is received, it means the transmitter has
    /// exited and will never respond to future commands.
    /// </summary>
    [pbr::OriginalName("TRANSMITTER_CRASHED")] TransmitterCrashed = 6,
    /// <summary>
    /// The dispatcher service was restarted, which means all
    /// pending commands have been cancelled.
    /// </summary>
    [pbr::OriginalName("DISPATCHER_CANCELLED")] DispatcherCancelled = 7,
    /// <summary>
    /// Sent from the command transmitter after it closed the KLE user interface.
    /// </summary>
    [pbr::OriginalName("KLE_UI_CLOSED")] KleUiClosed = 8,
  }

  #endregion

}

#endregion Designer generated code
