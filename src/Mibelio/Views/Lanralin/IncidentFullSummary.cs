/*
 * Bundles what is known about one incident case: the declaration, case ids per institution type,
 * per-institution summaries, relapse ids, overall status, and the sent, received and awaiting
 * stories with Guid-keyed status summaries for sent and received ones. Every field is readonly,
 * but each holds the passed reference, so the collections themselves can still be changed by
 * whoever built them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using System;
using System.Collections.Generic;

namespace Mibelio.Views.Lanralin
{
    public class IncidentFullSummary
    {
        public readonly Guid CompanyCaseID;
        /// <summary>
        /// Filled from the fifth constructor argument, institutionSummaries, although it is
        /// declared second.
        /// </summary>
        public readonly IDictionary<Guid, IncidentInstitutionSummary> InstitutionSummary;

        public readonly DeclarationSummary IncidentDeclaration;
        public readonly IDictionary<InstitutionType, string> InsuranceCaseIds;
        public readonly string IncidentCaseID;
        public readonly IEnumerable<Guid> RelapseIds;

        /// <summary>
        /// Written as the enum name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public readonly IncidentStatus Status;
        public readonly IEnumerable<ISentStory> SentStories;
        public readonly IEnumerable<IReceivedStory> ReceivedStories;
        public readonly IEnumerable<AwaitingStory> AwaitingStories;
        /// <summary>
        /// Both status dictionaries are keyed by Guid and hold StoryStatusSummary values, whose
        /// GlobalStatus is the lowest status across institutions when built by FromGroup.
        /// </summary>
        public readonly IDictionary<Guid, StoryStatusSummary> SentStoriesStatus;
        public readonly IDictionary<Guid, StoryStatusSummary> ReceivedStoriesStatus;

        public IncidentFullSummary(
                Guid companyCaseId,
                DeclarationSummary incidentDeclaration,
                IDictionary<InstitutionType, string> insuranceCaseIds,
                string incidentCaseId,
                IDictionary<Guid, IncidentInstitutionSummary> institutionSummaries,
                IEnumerable<Guid> relapseIds,
                IncidentStatus status,
                IEnumerable<ISentStory> sentStories,
                IEnumerable<IReceivedStory> receivedStories,
                IEnumerable<AwaitingStory> awaitingStories,
                IDictionary<Guid, StoryStatusSummary> sentStoriesStatus,
                IDictionary<Guid, StoryStatusSummary> receivedStoriesStatus
                )
        {
            CompanyCaseID = companyCaseId;
            InstitutionSummary = institutionSummaries;
            IncidentDeclaration = incidentDeclaration;
            InsuranceCaseIds = insuranceCaseIds;
            IncidentCaseID = incidentCaseId;
            RelapseIds = relapseIds;
            Status = status;
            SentStories = sentStories;
            ReceivedStories = receivedStories;
            AwaitingStories = awaitingStories;
            SentStoriesStatus = sentStoriesStatus;
            ReceivedStoriesStatus = receivedStoriesStatus;
        }
    }
}
