/*
 * Runs the connect and kle commands end to end against a StandIn process named Consumer, and
 * checks consumer messages in process. Each process test takes a free port, starts the StandIn on
 * it, waits for it to print "listening", and only then runs the program through SwissdecProcess.
 * It then checks the exit code, the printed output and what the consumer logged. Exit code 0 comes
 * with a "-- Completed." line, and 255 with an "ERROR:" line. The last three tests convert and
 * match KleMessage values directly through the adapters, with no process involved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mibelio.Messages;
using Mibelio.Views;
using Mibelio.Views.Lanralin;
using Newtonsoft.Json;
using Quanotra.Swissdec;
using Quanotra.Swissdec.Consumer;
using Quanotra.Swissdec.Transmitter;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// connect, open --port and kle ui with the consumer and KLE UI stand-ins, and the consumer
    /// messages they rest on.
    /// </summary>
    public class ConsumerTests
    {
        [Fact]
        public void ConnectAnnouncesTheTransmitterAndShowsTheConsumersAck()
        {
            // The port goes as text both to the StandIn and to --port, so both sides use the same
            // number.
            var port = StandIn.FreePort().ToString();
            using var consumer = new StandIn("Consumer", port);
            // Without this wait, connect could run before anything listens on the port, which is
            // the failing case the next test sets up on purpose.
            consumer.WaitFor("listening");
            using var swissdec = new SwissdecProcess();

            var (exitCode, output) = swissdec.Run("connect", "--port", port, "--name", "Payroll 7");

            Assert.Equal(0, exitCode);
            Assert.Contains($"Consumer http://127.0.0.1:{port}/Quanotra/Swissdec/Consumer/v1 answered: KleMessage<Ack>(Ack)", output);
            Assert.Contains("swissdec connect -- Completed.", output);
            // The consumer must log ConsumerClientStarted before ConsumerInfo, and ConsumerInfo
            // must carry the --name value. The inline (?s) lets .* cross the line breaks between
            // the two Received lines.
            Assert.Matches("Received: .*\"KleMessage\\[ConsumerClientStarted\\]\"(?s).*Received: .*\"KleMessage\\[ConsumerInfo\\]\".*\"Name\":\"Payroll 7\"", consumer.WaitFor("Payroll 7"));
        }

        [Fact]
        public void ConnectWithNoConsumerListeningPrintsTheErrorAndEnds()
        {
            // Nothing is started on this port, so no consumer can answer and connect must give up.
            var port = StandIn.FreePort();
            using var swissdec = new SwissdecProcess();

            var (exitCode, output) = swissdec.Run("connect", "--port", port.ToString());

            Assert.Equal(255, exitCode);
            // The error names the exception type and the consumer's base URL with the same port.
            Assert.Contains($"ERROR: TimeoutException: No consumer answers at http://127.0.0.1:{port}/", output);
        }

        /// <summary>
        /// A transmitter whose settings let a KLE cabinet open and name the KLE UI stand-in; no
        /// KLE service listens.
        /// </summary>
        private static SwissdecProcess KleSwissdec()
        {
            var swissdec = new SwissdecProcess();
            // The first free port goes into the KLE settings with nothing started on it. PathOf
            // supplies the KleUi program that kle ui launches.
            PivStandInProcess.PointKleSettingsAt(swissdec, StandIn.FreePort(), StandIn.PathOf("KleUi"));
            return swissdec;
        }

        [Fact]
        public void KleOpenWithAPortSendsTheViewsOfTheSavedPersonsToTheConsumer()
        {
            var port = StandIn.FreePort().ToString();
            using var consumer = new StandIn("Consumer", port);
            consumer.WaitFor("listening");
            using var swissdec = KleSwissdec();

            // --kind Lanralin picks the consumer target, which comes back as TargetId in what the
            // consumer receives.
            var (openExit, openOutput) = swissdec.Run("kle", "open", "cab", "--port", port, "--kind", "Lanralin");
            // Save is a second run of the program and works on the cabinet the open call left, so
            // open must come first.
            var (saveExit, saveOutput) = swissdec.Run("kle", "Save", "company.json");

            Assert.Equal(0, openExit);
            Assert.Contains("answered: KleMessage<Ack>(Ack)", openOutput);
            Assert.Equal(0, saveExit);
            // Waits until the saved person's lastname reaches the consumer, then matches the whole
            // received text.
            var received = consumer.WaitFor("\"Lastname\": \"Beispiel\"");
            // (?s) lets the match run across the indented JSON. The payload must hold a
            // PersonsState array with firstname and lastname in that order.
            Assert.Matches(@"(?s)""TargetId"": ""Lanralin"",\s*""Payload"": \{.*""PersonsState"": \[.*""Firstname"": ""Beat"",\s*""Lastname"": ""Beispiel""", received);
        }

        [Fact]
        public void KleUiRunsTheUiForTheCabinetAndReportsItsClosing()
        {
            using var swissdec = KleSwissdec();
            swissdec.Run("kle", "open", "cab");
            // No --port is given here, so open and Save only prepare the saved persons that the UI
            // prints. Their exit codes are not checked.
            swissdec.Run("kle", "Save", "company.json");

            var (exitCode, output) = swissdec.Run("kle", "ui");

            Assert.Equal(0, exitCode);
            // The UI gets the transmitter URL on some port, matched by \d+, followed by the
            // argument "default".
            Assert.Matches(@"KLE UI started: .*KleUi http://127\.0\.0\.1:\d+/Quanotra/Swissdec/Transmitter/v1 default", output);
            Assert.Matches(@"(?s)KLE UI: \[.*""Firstname"": ""Beat"",\s*""Lastname"": ""Beispiel""", output);
            Assert.Contains("KLE UI Closed.", output);
            Assert.Contains("swissdec kle ui -- Completed.", output);
        }

        [Fact]
        public void KleViewsTravelWithTheKleDomainSettings()
        {
            var person = new PersonSummary(Guid.NewGuid(), "Anna", "Muster", "7");
            var view = new LanralinView(new Dictionary<Guid, IncidentFullSummary>(), new[] { person }, new Guid[0], new[] { 1 });
            // The ConsumerKind given to Create becomes the TargetId, which is checked after the
            // round trip.
            var message = KleMessage.Create(ConsumerKind.Lanralin, view);

            var envelope = KleMessageAdapter.Default.Convert(message);
            // The envelope must carry enough type information to rebuild the message: the cast
            // fails unless it comes back as KleMessage<LanralinView>.
            var back = (KleMessage<LanralinView>)KleMessageAdapter.Default.Convert(envelope);

            Assert.Equal("Lanralin", back.TargetId);
            Assert.Equal(("Anna", "Muster"), (back.Payload.PersonsState.Single().Firstname, back.Payload.PersonsState.Single().Lastname));
        }

        [Fact]
        public void AnUnknownTypeNameIsRefused()
        {
            // The $type names a Salary payload, a domain type the adapter cannot resolve.
            var envelope = new Quanotra.Swissdec.Consumer.Proto.Message { Content = "{\"$type\":\"KleMessage[Salary]\",\"EntityId\":\"" + Guid.NewGuid() + "\"}" };

            var error = Assert.ThrowsAny<JsonException>(() => ConsumerLink.DefaultAdapter.Convert(envelope));
            // The text may be on the JsonException itself or on its InnerException, so both places
            // are accepted.
            Assert.Contains("Unknown domain type 'KleMessage[Salary]'", error.InnerException?.Message ?? error.Message);
        }

        [Fact]
        public void AnAckMatchesTheMessageWithItsEntityIdOnly()
        {
            var request = KleMessage.Create(ConsumerKind.Salaires, ConsumerClientStarted.Default);
            // The ack carries the request's EntityId as its last argument, and that id is all
            // Match compares.
            var ack = new KleMessage<Ack>("Salaires", null, Ack.Default, request.EntityId);
            // The second message gets its own EntityId from Create, so it does not match the
            // request even though it is an Ack too.
            var other = KleMessage.Create(ConsumerKind.Salaires, Ack.Default);

            Assert.True(ConsumerLink.DefaultAdapter.Match(request, ack));
            Assert.False(ConsumerLink.DefaultAdapter.Match(request, other));
            // A null on one side never matches, while two nulls do.
            Assert.False(ConsumerMessage.Match(request, null));
            Assert.True(ConsumerMessage.Match(null, null));
        }
    }
}
