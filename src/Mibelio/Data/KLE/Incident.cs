/*
 * Holds the stored state of an incident case: the person, company and institutions involved,
 * per-institution case ids and statuses, and a History of declaration and institution stories.
 * HistoryExtensions changes a History by copying the current sequence into a list, editing the
 * list and assigning it back to the field. Incident.GetStatus works out open or closed from the
 * per-institution CaseStatus entries. Enum fields marked with StringEnumConverter are written to
 * JSON by name rather than by number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Mibelio.Base;
using Mibelio.Data.Stories;

namespace Mibelio.Data.KLE
{
    /// <summary>
    /// Holds the process and coverage state reported for one institution; Incident.GetStatus reads
    /// both fields.
    /// </summary>
    public class CaseStatus
    {
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public MainStateType Process;
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public YesNoUnknownType Coverage;

        public CaseStatus(MainStateType process, YesNoUnknownType coverage)
        {
            this.Process = process;
            this.Coverage = coverage;
        }
    }

    /// <summary>
    /// Holds the story bookkeeping for one incident. The constructor starts every collection empty,
    /// and AwaitingStories is keyed by institution id.
    /// </summary>
    public class History
    {
        public DeclarationStoryStatus DeclarationStory;
        public IEnumerable<Guid> RelapseIds;
        public IEnumerable<InstitutionStoryStatus> SentStories;
        public IEnumerable<InstitutionStoryStatus> ReceivedStories;
        public IDictionary<Guid, IEnumerable<AwaitingStory>> AwaitingStories;

        public History(DeclarationStoryStatus declarationStory)
        {
            this.DeclarationStory = declarationStory;
            this.RelapseIds = new List<Guid>();
            this.SentStories = new List<InstitutionStoryStatus>();
            this.ReceivedStories = new List<InstitutionStoryStatus>();
            this.AwaitingStories = new Dictionary<Guid, IEnumerable<AwaitingStory>>();
        }
    }

    public static class HistoryExtensions
    {
        /// <summary>
        /// Copies any stories already waiting for the institution, adds the new ones with
        /// AddSingleRange and stores the result as a new list under that key. The entry is created
        /// when it is absent.
        /// </summary>
        public static void AddAwaitingStories(this History self, Guid institutionId,
            IEnumerable<AwaitingStory> awaitingStories)
        {
            var storyList = new List<AwaitingStory>();
            if (self.AwaitingStories.ContainsKey(institutionId))
            {
                storyList = self.AwaitingStories[institutionId]
                    .ToList();
            }
            storyList.AddSingleRange(awaitingStories);
            self.AwaitingStories[institutionId] = storyList;
        }

        /// <summary>
        /// Appends each incoming story. For any type other than Attachment and DialogMessage, it
        /// first drops the first entry for the same institution and type that is still Prepared, so
        /// a story replaces its prepared draft. The query runs over storyList, so stories added
        /// earlier in the same call can be replaced too: two Prepared Payment stories for one
        /// institution in one batch leave only the second. Attachments and dialog messages are
        /// always appended, so many of them can exist side by side.
        /// </summary>
        public static void AddSentStories(this History self,
            IEnumerable<InstitutionStoryStatus> storyStatusInsurances)
        {
            var storyList = self.SentStories.ToList();
            foreach (var sentStory in storyStatusInsurances)
            {
                if (sentStory.Type != StoryType.Attachment
                    && sentStory.Type != StoryType.DialogMessage)
                {
                    var storiesToRemove = storyList.Where(story =>
                    story.InstitutionId == sentStory.InstitutionId &&
                    story.Status == StoryStatus.Prepared &&
                    story.Type == sentStory.Type);
                    if (storiesToRemove.Any())
                        storyList.Remove(storiesToRemove.First());
                }
                storyList.Add(sentStory);
            }
            self.SentStories = storyList;
        }

        /// <summary>
        /// Replaces the first entry that matches the institution id and story id with a copy that
        /// carries the new status and a fresh LastModificationDate. The copy moves to the end of
        /// the list. A match must exist: with none, story is null and WithNewStatus throws a
        /// NullReferenceException.
        /// </summary>
        public static void SetSentStoryStatus(this History self, Guid institutionId, Guid storyId,
            StoryStatus storyStatus)
        {
            var stories = self.SentStories.ToList();
            var story = stories
                .Where(entity =>
                    entity.InstitutionId == institutionId && entity.StoryId == storyId)
                .FirstOrDefault();

            stories.Remove(story);
            stories.Add(story.WithNewStatus(storyStatus));

            self.SentStories = stories;
        }

        /// <summary>
        /// Appends without the Prepared replacement that AddSentStories does, so duplicates are
        /// kept.
        /// </summary>
        public static void AddReceivedStories(this History self,
            IEnumerable<InstitutionStoryStatus> storyStatusInsurances)
        {
            var storyList = self.ReceivedStories.ToList();
            storyList.AddRange(storyStatusInsurances);
            self.ReceivedStories = storyList;
        }

        /// <summary>
        /// Does the same replace-and-append as SetSentStoryStatus, on ReceivedStories, and likewise
        /// needs an existing match.
        /// </summary>
        public static void SetReceivedStoryStatus(this History self, Guid institutionId, Guid storyId,
            StoryStatus storyStatus)
        {
            var stories = self.ReceivedStories.ToList();
            var story = stories
                .Where(entity =>
                    entity.InstitutionId == institutionId && entity.StoryId == storyId)
                .FirstOrDefault();

            stories.Remove(story);
            stories.Add(story.WithNewStatus(storyStatus));

            self.ReceivedStories = stories;
        }
    }

    public class DeclarationStoryStatus
    {
        public Guid Id;
        public string RequestID;
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public StoryStatus Status;

        public DeclarationStoryStatus(Guid id, string requestId, StoryStatus status)
        {
            this.Id = id;
            this.RequestID = requestId;
            this.Status = status;
        }
    }

    public class Incident
    {
        public Guid PersonId;
        public Guid CompanyId;
        public IEnumerable<Guid> InstitutionIds;
        public IEnumerable<Guid> WorkplaceIds;
        public IEnumerable<Guid> CompanyInstitutionIds;
        public IncidentDate IncidentDate;
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public IncidentType IncidentType;
        public Guid CompanyCaseID;
        public History History;
        public string IncidentCaseID;
        public IDictionary<Guid, string> InsuranceCaseIds;
        public IDictionary<Guid, CaseStatus> CaseStatus;
        public IDictionary<Guid, ResponseStatus> ResponseState;
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public IncidentStatus Status;

        /// <summary>
        /// Null id sequences become empty lists so that GetStatus can count them. IncidentCaseID
        /// starts as null, and the three per-institution dictionaries start empty.
        /// </summary>
        public Incident(Guid companyCaseId, Guid personId, Guid companyId, IEnumerable<Guid> institutionIds, IEnumerable<Guid> workplaceIds, IEnumerable<Guid> companyInstitutionIds, History history, IncidentDate incidentDate, IncidentType incidentType, IncidentStatus status)
        {
            this.PersonId = personId;
            this.CompanyId = companyId;
            this.InstitutionIds = institutionIds ?? new List<Guid>();
            this.WorkplaceIds = workplaceIds ?? new List<Guid>();
            this.CompanyInstitutionIds = companyInstitutionIds ?? new List<Guid>();
            this.IncidentDate = incidentDate;
            this.IncidentType = incidentType;
            this.CompanyCaseID = companyCaseId;
            this.History = history;
            this.IncidentCaseID = null;
            this.InsuranceCaseIds = new Dictionary<Guid, string>();
            this.CaseStatus = new Dictionary<Guid, CaseStatus>();
            this.ResponseState = new Dictionary<Guid, ResponseStatus>();
            this.Status = status;
        }
        /// <summary>
        /// Returns Open while the number of CaseStatus entries differs from the number of
        /// InstitutionIds, or while any entry is neither Stopped nor has Coverage No; otherwise it
        /// returns Closed. Only the counts are compared, not the keys. Example: two institutions
        /// with entries (Stopped, Yes) and (another state, No) give Closed, and with one of those
        /// entries missing the result is Open. With no institutions and no entries the result is
        /// Closed. The stored Status field is not updated here.
        /// </summary>
        public IncidentStatus GetStatus()
        {
            if (this.CaseStatus.Count() != InstitutionIds.Count())
                return IncidentStatus.Open;
            foreach(var s in this.CaseStatus.Values)
            {
                if(s.Process != MainStateType.Stopped && s.Coverage != YesNoUnknownType.No)
                    return IncidentStatus.Open;
            }
            return IncidentStatus.Closed;
        }
    }

    public class IncidentDate
    {
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ItemChoiceType DateType;
        public System.DateTime Date;

        public IncidentDate(ItemChoiceType dateType, System.DateTime date)
        {
            this.DateType = dateType;
            this.Date = date;
        }
    }

    /// <summary>
    /// Holds one story's status for one institution, as listed in History.SentStories and
    /// History.ReceivedStories.
    /// </summary>
    public class InstitutionStoryStatus
    {
        public Guid InstitutionId;
        public Guid StoryId;
        /// <summary>
        /// Unlike the annotated enums in this file, Type and Status have no StringEnumConverter, so
        /// Json.NET writes them as numbers.
        /// </summary>
        public StoryType Type;
        public StoryStatus Status;
        /// <summary>
        /// Set from the local DateTime.Now in the constructor, so every status change made through
        /// WithNewStatus refreshes it.
        /// </summary>
        public System.DateTime LastModificationDate;

        public InstitutionStoryStatus(Guid institutionId, Guid storyId, StoryType type, StoryStatus status)
        {
            this.InstitutionId = institutionId;
            this.StoryId = storyId;
            this.Type = type;
            this.Status = status;
            this.LastModificationDate = DateTime.Now;
        }

        public InstitutionStoryStatus WithNewStatus(StoryStatus status) =>
            new InstitutionStoryStatus(this.InstitutionId, this.StoryId, this.Type, status);
    }

    public class MutatedPerson
    {
        public (Guid Old, Guid New) UpdatedParticulars;
        public (Guid Old, Guid New) UpdatedSalary;
        public Guid NewSalary;

        public MutatedPerson((Guid, Guid) updatedParticulars, (Guid, Guid) updatedSalary, Guid newSalary)
        {
            this.UpdatedParticulars = updatedParticulars;
            this.UpdatedSalary = updatedSalary;
            this.NewSalary = newSalary;
        }
    }
}
