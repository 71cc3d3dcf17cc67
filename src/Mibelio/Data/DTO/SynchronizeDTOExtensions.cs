/*
 * Builds a synchronize request that sends an incident's stories to one institution. The incident
 * context carries the case IDs, the state and story IDs already received from that institution,
 * and a test-case marker. One context object is shared by every story container produced. Stories
 * are placed into containers by reflection, matching each story's name to a container property and
 * calling its ToDTO method. A new container starts whenever a single-valued slot is already
 * filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class SynchronizeDTOExtensions
    {
        public static SynchronizeIncidentRequestType ToSynchronizeDTO(this Institution institution, Incident incident, Person person, Company company, Dictionary<Guid, IEnumerable<String>> receivedStoriesId, IDictionary<Guid, Document> documents, IEnumerable<ISentStory> stories, DateTime transmissionDate, String monitoringId, String requestId, Boolean testCase)
        {
            var incidentContextDTO = new IncidentContextRequestType
            {
                CompanyCaseID = incident.CompanyCaseID.ToString(),
                IncidentCaseID = new IncidentCaseIDType { Value = incident.IncidentCaseID },
                InsuranceCaseID = incident.InsuranceCaseIds[institution.Id].ToString(),
                ReceivedState = incident.CaseStatus.ContainsKey(institution.Id) ? incident.CaseStatus[institution.Id].ToDTO() : null,
                ReceivedStoryIDs = receivedStoriesId.ContainsKey(institution.Id) ? receivedStoriesId[institution.Id].ToArray() : new String[] { },
                TestCase = testCase ? new EmptyType() : null
            };

            return new SynchronizeIncidentRequestType
            {
                RequestContext = ContextDTOExtensions.ToContextDTO(company.Name, transmissionDate, monitoringId, requestId, person.Particulars.LanguageCode),
                Company = company.ToUidDTO(),
                Institution = institution.ToIdentificationDTO(),
                IncidentStories = stories.ToDTO(incidentContextDTO, documents)
            };
        }

        private static IncidentStoriesRequestType[] ToDTO(this IEnumerable<ISentStory> stories, IncidentContextRequestType incidentContext, IDictionary<Guid, Document> documents)
        {
            var incidentStoriesRequestTypes = new List<IncidentStoriesRequestType>();

            var container = new IncidentStoriesRequestType
            {
                IncidentContext = incidentContext
            };

            foreach (var story in stories)
            {
                var storyName = story.GetStoryName();
                // The story name must equal a property name of IncidentStoriesRequestType exactly
                // for the lookup to find it.
                var storyProperty = container.GetType().GetProperties().Where(p => p.Name == storyName).FirstOrDefault();

                var itemValue = storyProperty.GetValue(container);

                // Attachment and DialogMessage collect any number of entries, so only the other
                // slots force a split. Example: stories A, B, A of single-valued kinds give two
                // containers, [A, B] and [A].
                if ((itemValue != null) && (storyName != "Attachment") && (storyName != "DialogMessage"))
                {
                    incidentStoriesRequestTypes.Add(container);
                    container = incidentContext.ToStoryDTO();
                }

                // Attachment stories take the document map in their ToDTO; all others are invoked
                // with no arguments.
                Object[] parameters = null;

                if (storyName == "Attachment")
                {
                    parameters = new Object[] { documents };
                }

                var storyValue = story.GetType().GetMethod("ToDTO").Invoke(story, parameters);

                if (storyName == "Attachment")
                {
                    var attachments = new List<AttachmentType>();

                    // itemValue was read before any container swap, but these two kinds never
                    // cause a swap, so it still reflects the current container.
                    if (itemValue != null)
                    {
                        attachments.AddRange(((AttachmentType[])itemValue).ToList());
                    }

                    attachments.Add((AttachmentType)storyValue);
                    storyProperty.SetValue(container, attachments.ToArray());
                }
                else if (storyName == "DialogMessage")
                {
                    var messages = new List<DialogMessageType>();

                    if (itemValue != null)
                    {
                        messages.AddRange(((DialogMessageType[])itemValue).ToList());
                    }

                    messages.Add((DialogMessageType)storyValue);
                    storyProperty.SetValue(container, messages.ToArray());
                }
                else
                {
                    storyProperty.SetValue(container, storyValue);
                }
            }

            // The last container is always added, so the result holds at least one container even
            // when there are no stories.
            incidentStoriesRequestTypes.Add(container);

            return incidentStoriesRequestTypes.ToArray();
        }

        private static IncidentStoriesRequestType ToStoryDTO(this IncidentContextRequestType incidentContext)
        {
            return new IncidentStoriesRequestType
            {
                IncidentContext = incidentContext
            };
        }
    }
}
