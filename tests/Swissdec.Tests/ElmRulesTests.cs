/*
 * Checks ElmCabinet.AutoStep, which takes a receiver state and the two kinds and returns the state
 * the cabinet moves to by itself, or null when it waits for a command.
 */
using Elm.Storage.Files;
using Quanotra.Swissdec.Services;
using Quanotra.Swissdec.Transmitter;
using Xunit;

namespace Swissdec.Tests
{
    /// <summary>
    /// The rules the ELM cabinet verbs rest on: the steps the cabinet takes by itself per
    /// CompletionKind and ResultIntegrationServiceKind.
    /// </summary>
    public class ElmRulesTests
    {
        /// <summary>
        /// ResultAvailable moves on by itself only with completion Auto, and
        /// CompletionReleaseCompleted only with integration Auto. Declared moves on by itself under
        /// neither kind, even with both Auto.
        /// </summary>
        [Theory]
        [InlineData(ElmReceiverState.ResultAvailable, CompletionKind.Auto, ResultIntegrationServiceKind.Manual, ElmReceiverState.CompletionReleaseStarted)]
        [InlineData(ElmReceiverState.ResultAvailable, CompletionKind.Manual, ResultIntegrationServiceKind.Auto, null)]
        [InlineData(ElmReceiverState.CompletionReleaseCompleted, CompletionKind.Manual, ResultIntegrationServiceKind.Auto, ElmReceiverState.ResultIntegrated)]
        [InlineData(ElmReceiverState.CompletionReleaseCompleted, CompletionKind.Auto, ResultIntegrationServiceKind.Manual, null)]
        [InlineData(ElmReceiverState.Declared, CompletionKind.Auto, ResultIntegrationServiceKind.Auto, null)]
        public void TheCabinetReleasesAndIntegratesByItselfOnlyWhenItsKindIsAuto(ElmReceiverState state, CompletionKind completion, ResultIntegrationServiceKind integration, ElmReceiverState? next)
        {
            Assert.Equal(next, ElmCabinet.AutoStep(state, completion, integration));
        }
    }
}
