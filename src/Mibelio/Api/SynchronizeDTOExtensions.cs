/*
 * Builds synchronize messages for an incident, one for each institution that is a key in its
 * InsuranceCaseIds; other institutions are skipped. Each message holds every given story id, the
 * DTO built for that institution, the company case id and that one institution id. For example,
 * three institutions of which two are keyed give two messages, all built at once by ToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;

namespace Mibelio.Api
{
    public static class SynchronizeDTOExtensions
    {
        public static IEnumerable<XmlData> ToSynchronizeDTO(this Incident incident, Person person, Company company, IEnumerable<Institution> institutions, Dictionary<Guid, IEnumerable<string>> receivedStoriesId,
            IDictionary<Guid, Document> documents, IEnumerable<ISentStory> stories, DateTime transmissionDate, string monitoringId, string requestId, bool testCase)
        {
            return institutions
                .Where(institution => incident.InsuranceCaseIds.ContainsKey(institution.Id))
                .Select(institution => new XmlData(stories.Select(story => story.StoryID),
                    institution.ToSynchronizeDTO(incident, person, company, receivedStoriesId, documents, stories,
                        transmissionDate, monitoringId, requestId, testCase),
                    incident.CompanyCaseID, new List<Guid> { institution.Id })).ToList();
        }
    }
}
