/*
 * Checks that command events survive Convert to Proto.Event and Convert back. Each event must keep
 * its class, id, text, message kind and command id. Error events also keep the error's type and
 * message. A KleUiClosedEvent is treated as broadcast, unlike the error event checked here. An
 * event type with no matching event class makes Convert throw.
 */
using System;
using Quanotra.Swissdec.Transmitter;
using Proto = Quanotra.Swissdec.Transmitter.Proto;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// Events cross from server to client as Proto.Event and come back as the same events.
    /// </summary>
    public class EventConversionTests
    {
        /// <summary>
        /// The "N" format gives a lowercase hex CommandId with no dashes. Because of that, the
        /// later upper-case lookup shows that matching a command id ignores case.
        /// </summary>
        private static readonly ICommandContext Context = new CommandContext("source", Guid.NewGuid().ToString("N"), " swissdec elm open");

        [Fact]
        public void EachEventComesBackAsItsOwnKind()
        {
            var events = new ICommandEvent[]
            {
                new ClientReleasedEvent(new CommandException(Context, new Exception("x"))),
                new CommandLogEvent(ProtoEvent(Context, "a warning", EventMessageKind.Warning, Proto.EventType.CommandLog)),
                new CommandCompletedEvent(ProtoEvent(Context, "", EventMessageKind.Info, Proto.EventType.CommandCompleted)),
                new CommandDeferredEvent(ProtoEvent(Context, "", EventMessageKind.Info, Proto.EventType.CommandDeferred)),
                new ApplicationExitingEvent(ProtoEvent(Context, "", EventMessageKind.Info, Proto.EventType.ApplicationExiting)),
                new KleUiClosedEvent(ProtoEvent(Context, "", EventMessageKind.Info, Proto.EventType.KleUiClosed)),
            };

            foreach (var evt in events)
            {
                // The first Convert gives the Proto.Event the server sends, and the second
                // rebuilds the client-side event from it.
                var back = evt.Convert().Convert();

                // IsType requires the exact class, so a round trip that gave back a base or
                // sibling event class fails.
                Assert.IsType(evt.GetType(), back);
                Assert.Equal(evt.EntityId, back.EntityId);
                Assert.Equal(evt.ToString(), back.ToString());
                Assert.Equal(evt.MessageKind, back.MessageKind);
                // The command id survives even for events built from an exception rather than from
                // a Proto.Event.
                Assert.Equal(Context.CommandId, back.CommandContext.CommandId);
            }
        }

        [Fact]
        public void ErrorEventsKeepTheirErrorAndCommandAndOnlyKleUiClosedIsBroadcast()
        {
            var error = new CommandErrorEvent(new CommandException(Context, new InvalidOperationException("ELM cabinet 'x' is not open")));

            var back = (CommandErrorEvent)error.Convert().Convert();

            // The error's type travels as its full .NET type name, not as the exception object.
            Assert.Equal("System.InvalidOperationException", back.Error.Type);
            Assert.Equal(error.Message, back.Message);
            Assert.Equal(EventMessageKind.Error, back.MessageKind);
            // The id is upper-cased here, so the match must ignore case.
            Assert.True(back.IsRaisedByCommand(Context.CommandId.ToUpperInvariant()));
            Assert.False(back.IsBroadcasted());
            // The same error Proto.Event wrapped as a KleUiClosedEvent is broadcast, so
            // broadcasting follows the event class and not the content.
            Assert.True(new KleUiClosedEvent(error.Convert()).IsBroadcasted());
        }

        [Fact]
        public void UnknownEventTypesAreRefused()
        {
            // TransmitterCrashed has no event class, so converting it throws
            // NotImplementedException.
            Assert.Throws<NotImplementedException>(() => ProtoEvent(Context, "", EventMessageKind.None, Proto.EventType.TransmitterCrashed).Convert());
        }

        /// <summary>
        /// A Proto.Event as the server sends it.
        /// </summary>
        private static Quanotra.Swissdec.Transmitter.Proto.Event ProtoEvent(ICommandContext context, string message, EventMessageKind kind, Quanotra.Swissdec.Transmitter.Proto.EventType type) => new Quanotra.Swissdec.Transmitter.Proto.Event
        {
            EventId = Guid.NewGuid().ToString(),
            CommandContext = context.ToGrpc(),
            Message = message,
            MessageKind = kind,
            EventType = type,
        };
    }
}
