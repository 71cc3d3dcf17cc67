/*
 * Records one institution's part in an incident: its response status, the institution, the current
 * step as a MainStateType from Kle.Xsd.V1, the incident date, and the Guids of its sent and
 * received stories. Every field is readonly and set once by the constructor.
 */
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using System;
using System.Collections.Generic;

namespace Mibelio.Views.Lanralin
{
    public class IncidentInstitutionSummary
    {
        /// <summary>
        /// Both enum fields are serialized by name through StringEnumConverter.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public readonly ResponseStatus Status;
        public readonly Institution Institution;
        [JsonConverter(typeof(StringEnumConverter))]
        public readonly MainStateType Step;
        public readonly IncidentDate IncidentDate;
        /// <summary>
        /// The id collections are kept by reference and not copied.
        /// </summary>
        public readonly IEnumerable<Guid> SentStorieIds;
        public readonly IEnumerable<Guid> ReceivedStorieIds;


        public IncidentInstitutionSummary(
                ResponseStatus status,
                Institution institution,
                MainStateType step,
                IncidentDate incidentDate,
                IEnumerable<Guid> sentStorieIds,
                IEnumerable<Guid> receivedStorieIds
                )
        {
            Status = status;
            Institution = institution;
            Step = step;
            IncidentDate = incidentDate;
            SentStorieIds = sentStorieIds;
            ReceivedStorieIds = receivedStorieIds;
        }
    }
}
