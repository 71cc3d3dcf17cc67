/*
 * Compact row describing one incident case: the person's names, the incapacity percentage, the
 * incident date, the incident and declaration types, and three story counters.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.KLE;
using System;

namespace Mibelio.Views.Lanralin
{
    public class IncidentShortSummary
    {
        /// <summary>
        /// Only CompanyCaseID is readonly; the other public fields can be reassigned after
        /// construction.
        /// </summary>
        public readonly Guid CompanyCaseID;
        public decimal IncapacityPercentage;
        public string Firstname;
        public string Lastname;
        public DateTime IncidentDate;
        /// <summary>
        /// Both enum fields are written as names in JSON.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public IncidentType IncidentType;
        [JsonConverter(typeof(StringEnumConverter))]
        public DeclarationType DeclarationType;
        /// <summary>
        /// Plain counts of stories in the preparing, awaiting and received groups. The constructor
        /// stores them without checks, so negative values pass through.
        /// </summary>
        public int PreparingStories;
        public int AwaitingStories;
        public int ReceivedStories;

        public IncidentShortSummary(
                Guid companyCaseId,
                decimal incapacityPercentage,
                string firstname,
                string lastname,
                DateTime incidentDate,
                IncidentType incidentType,
                DeclarationType declarationType,
                int preparingStories,
                int awaitingStories,
                int receivedStories
                )
        {
            CompanyCaseID = companyCaseId;
            IncapacityPercentage = incapacityPercentage;
            Firstname = firstname;
            Lastname = lastname;
            IncidentDate = incidentDate;
            IncidentType = incidentType;
            DeclarationType = declarationType;
            PreparingStories = preparingStories;
            AwaitingStories = awaitingStories;
            ReceivedStories = receivedStories;
        }
    }
}
