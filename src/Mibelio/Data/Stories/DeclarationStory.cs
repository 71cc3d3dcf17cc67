/*
 * Represents the declaration sent story, which ties a person and a company to the institutions,
 * workplaces and per-institution insurance case IDs involved, plus the declaration data. The
 * constructor replaces null collections with empty ones so consumers can enumerate them without
 * null checks, while data is stored as given. DeclarationData gathers the declaration kind, the
 * incapacity, birth, incident, relapse and transmission dates, a request ID and a test-case flag.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.DTO;
using System.Collections.Generic;
using Mibelio.Data.CS;

namespace Mibelio.Data.Stories
{
    public class DeclarationStory : SentStory
    {
        public Guid PersonId;
        public Guid CompanyId;
        public IEnumerable<Guid> InstitutionIds;
        public IEnumerable<Guid> WorkplaceIds;
        /// <summary>
        /// Keyed by InstitutionType, so at most one insurance case ID is kept per institution type.
        /// </summary>
        public IDictionary<InstitutionType, string> InsuranceCaseIds;
        public DeclarationData Data;

        /// <summary>
        /// The parameters arrive in a different order from the fields, with data and
        /// insuranceCaseIds first. StoryType is fixed to Declaration.
        /// </summary>
        public DeclarationStory(
            Guid storyId,
            DateTime creation,
            DeclarationData data,
            IDictionary<InstitutionType, string> insuranceCaseIds,
            Guid personId,
            Guid companyId,
            IEnumerable<Guid> institutionIds,
            IEnumerable<Guid> workplaceIds
            )
            : base(storyId, creation, global::Mibelio.Data.Stories.StoryType.Declaration)
        {
            CompanyId = companyId;
            InsuranceCaseIds = insuranceCaseIds ?? new Dictionary<InstitutionType, string>();
            PersonId = personId;
            InstitutionIds = institutionIds ?? new List<Guid>();
            WorkplaceIds = workplaceIds ?? new List<Guid>();
            Data = data;
        }
    }

    public class DeclarationData
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public KLE.DeclarationType DeclarationType;
        public DateTime BeginIncapacitiesToWork;
        public DateTime DateOfBirth;
        public bool CaseOfIncapacitiesToWork;
        /// <summary>
        /// A KLE.IncidentDate, the same type that StoryIncidentDateTime.ToIncidentDate builds.
        /// </summary>
        public KLE.IncidentDate IncidentDate;
        /// <summary>
        /// This is non-nullable, so an absent relapse date can only appear as DateTime's default
        /// value.
        /// </summary>
        public DateTime RelapseDate;
        [JsonConverter(typeof(StringEnumConverter))]
        public KLE.IncidentType IncidentType;
        public DateTime TransmissionDate;
        public string RequestID;
        public bool TestCase;

        public DeclarationData(
            KLE.DeclarationType declarationType,
            DateTime beginIncapacitiesToWork,
            DateTime dateOfBirth,
            bool caseOfIncapacitiesToWork,
            KLE.IncidentDate incidentDate,
            DateTime relapseDate,
            KLE.IncidentType incidentType,
            DateTime transmissionDate,
            string requestId,
            bool testCase)
        {
            DeclarationType = declarationType;
            BeginIncapacitiesToWork = beginIncapacitiesToWork;
            DateOfBirth = dateOfBirth;
            CaseOfIncapacitiesToWork = caseOfIncapacitiesToWork;
            IncidentDate = incidentDate;
            RelapseDate = relapseDate;
            IncidentType = incidentType;
            TransmissionDate = transmissionDate;
            RequestID = requestId;
            TestCase = testCase;
        }
    }
}
