/*
 * Turns a set of outgoing stories for an incident into synchronize requests and records their
 * progress in the incident history. The entry point either uses the stories it is given or pulls
 * them out of a Stories object by reflection, persisting each story and each attachment file as a
 * document. A Prepare step marks every story Prepared for every institution of the incident and
 * drops the awaiting entries those stories answer. A Send step copies story data onto the
 * incident, marks the stories Sent and builds the DTOs. Polling requests reuse the same DTO
 * builder with no stories or documents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alririo.Collections;
using Alririo.Diagnostics;
using Mibelio.Data;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;

namespace Mibelio.Api {

    public static class SynchronizeRequestExtensions {

        /// <summary>
        /// Returns null when the action neither sends nor prepares-and-sends; for Prepare only the
        /// history is updated and nothing is produced.
        /// </summary>
        public static IEnumerable<XmlData> GenerateSynchronizeRequestsAndPersist (this Stories parameters, Guid companyCaseId, IEnumerable<ISentStory> sentStories, bool testCase, string monitoringId, StoryAction action, Accessors accessors) {
            var stories = sentStories;
            var documents = new Dictionary<Guid, Document> ();
            // Stories are only extracted from parameters when none are given; when they are given,
            // documents stays empty, so no attachment contents reach the requests.
            if (sentStories == null || !sentStories.Any ()) {
                (stories, documents) = parameters.ExtractAndPersistSentStories (accessors);
            }

            // The incident is fetched once and changed by both steps below, so for PrepareAndSend
            // the Send step works on the history the Prepare step just updated.
            var incident = accessors.Incidents.Get (companyCaseId);

            // Prepare and PrepareAndSend record every story as Prepared for each institution before
            // anything is marked Sent.
            if (action == StoryAction.Prepare || action == StoryAction.PrepareAndSend) {
                incident.History.Update (incident.InstitutionIds, stories);
                accessors.Incidents.AddOrUpdate (incident);
            }

            if (action == StoryAction.Send || action == StoryAction.PrepareAndSend) {
                // Incident fields are changed before the DTOs are built, so the requests carry the
                // new incident date or person, and the person lookup uses the new id.
                incident.Update (stories);
                var requests = incident.GenerateSynchronize (stories, documents, testCase, monitoringId, accessors);
                // Saving after generation persists the Sent statuses set inside
                // GenerateSynchronize.
                accessors.Incidents.AddOrUpdate (incident);
                return requests;
            }
            return null;
        }

        /// <summary>
        /// Builds synchronize DTOs for the given stories and marks them Sent for every institution
        /// of the incident; it changes the incident in memory only, and the caller saves it.
        /// </summary>
        static IEnumerable<XmlData> GenerateSynchronize (this Incident incident, IEnumerable<ISentStory> stories, Dictionary<Guid, Document> documents, bool testCase, string monitoringId, Accessors accessors) {
            var now = DateTime.Now;
            var requestId = Guid.NewGuid ().ToString ("N");

            // Maps each institution to the ids of stories received from it, leaving out
            // ProcessCtrl and ConfigurationSelf. Each value is a deferred LINQ query, so the
            // received-story lookups run only when the DTO builder enumerates it.
            var institutionStories = incident.History.ReceivedStories
                .GroupBy (received => received.InstitutionId)
                .ToDictionary (
                    group => group.Key,
                    group => group
                        .Select (g => accessors.ReceivedStories.Get (g.StoryId))
                        .Where (receivedStory => receivedStory.StoryType != StoryType.ProcessCtrl && receivedStory.StoryType != StoryType.ConfigurationSelf)
                        .Select (receivedStory => receivedStory.StoryID)
                );

            var company = accessors.Companies.Get (incident.CompanyId);
            var person = accessors.Persons.Get (incident.PersonId);
            var institutions = accessors.Institutions.Get (incident.InstitutionIds);

            incident.History
                .UpdateStoryStatus (stories.Select (story => story.StoryID), incident.InstitutionIds, StoryStatus.Sent);

            return incident.ToSynchronizeDTO (person, company, institutions, institutionStories, documents, stories, now, monitoringId, requestId, testCase);
        }

        /// <summary>
        /// Builds requests that carry no new stories or documents, only the received-story ids per
        /// institution; unlike GenerateSynchronize it keeps ProcessCtrl stories in those lists and
        /// changes or saves nothing.
        /// </summary>
        public static IEnumerable<XmlData> GeneratePollingRequests (this Incident incident, bool testCase, string monitoringId, Accessors accessors) {
            var now = DateTime.Now;
            var requestId = Guid.NewGuid ().ToString ("N");

            var company = accessors.Companies.Get (incident.CompanyId);
            var person = accessors.Persons.Get (incident.PersonId);
            var institutions = accessors.Institutions.Get (incident.InstitutionIds);

            var institutionStories = incident.History.ReceivedStories
                .GroupBy (received => received.InstitutionId)
                .ToDictionary (
                    group => group.Key,
                    group => group
                        .Select (g => accessors.ReceivedStories.Get (g.StoryId))
                        .Where (receivedStory => receivedStory.StoryType != StoryType.ConfigurationSelf)
                        .Select (receivedStory => receivedStory.StoryID)
                );

            // ToList materializes the result here, so the deferred received-story lookups run
            // within this call.
            return incident
                .ToSynchronizeDTO (person, company, institutions, institutionStories, new Dictionary<Guid, Document> (), new List<ISentStory> (), now, monitoringId, requestId, testCase)
                .ToList ();
        }

        /// <summary>
        /// An accident description sets the incident date, and a salary raise or person mutation
        /// replaces the person id. Stories are applied in order, so with two person-changing
        /// stories the later one wins.
        /// </summary>
        static void Update (this Incident incident, IEnumerable<ISentStory> stories) {
            foreach (var story in stories)
                if (story.StoryType == StoryType.AccidentDescription) {
                    var descriptionStory = (AccidentDescriptionStory) story;
                    incident.IncidentDate = descriptionStory.IncidentDate.ToIncidentDate ();
                }
                else if (story.StoryType == StoryType.SalaryRaise) {
                    var salaryRaiseStory = (SalaryRaiseStory) story;
                    incident.PersonId = salaryRaiseStory.NewPersonId;
                }
                else if (story.StoryType == StoryType.PersonMutated) {
                    var personMutatedStory = (PersonMutatedStory) story;
                    incident.PersonId = personMutatedStory.NewPersonId;
                }
        }

        static void Update (this History history, IEnumerable<Guid> institutionIds, IEnumerable<ISentStory> stories) {
            // Cross product of institutions and stories, each with status Prepared; for example, 2
            // institutions and 3 stories give 6 entries.
            var sentStories = institutionIds.SelectMany (institutionId => stories.Select (story => new InstitutionStoryStatus (institutionId, story.StoryID, story.StoryType, StoryStatus.Prepared))).ToList ();
            history.AddSentStories (sentStories);

            foreach (var institutionId in institutionIds) {
                if (history.AwaitingStories.ContainsKey (institutionId)) {
                    var awaitingStories = history.AwaitingStories[institutionId];
                    var updatedAwaitingStories = new List<AwaitingStory> ();

                    // The copy is edited while the original list is enumerated, which avoids
                    // changing a collection inside its own foreach.
                    updatedAwaitingStories.AddSingleAwaitingRange (awaitingStories);

                    foreach (var awaiting in awaitingStories)
                        if (stories.Where (s => s.StoryType == awaiting.StoryType).Any ()) {
                            updatedAwaitingStories.Remove (awaiting);
                        }

                    history.AwaitingStories[institutionId] = updatedAwaitingStories;
                }
            }

        }

        /// <summary>
        /// Reads every public field of the Stories object by reflection, persists each story found,
        /// and returns the stories with the attachment documents keyed by document id. Null fields
        /// are skipped.
        /// </summary>
        static (IEnumerable<ISentStory> stories, Dictionary<Guid, Document>) ExtractAndPersistSentStories (this Stories parameters, Accessors accessors) {
            List<ISentStory> allSentStories = new List<ISentStory> ();
            Dictionary<Guid, Document> documents = new Dictionary<Guid, Document> ();

            foreach (var field in parameters.GetType ().GetFields ()) {
                var name = field.Name;
                var value = field.GetValue (parameters);
                if (value != null)
                    if (name == "Attachments") {
                        foreach (AttachmentStory sentStory in (IEnumerable<AttachmentStory>) value) {
                            if (!string.IsNullOrWhiteSpace (sentStory.FilePath)) {
                                byte[] contents = null;
                                try {
                                    contents = File.ReadAllBytes (sentStory.FilePath);

                                }
                                catch (Exception ex) {
                                    TraceMT.WriteLine ($"Could not load file at path {sentStory.FilePath}");
                                    TraceMT.WriteLine (ex.Message);
                                    TraceMT.WriteLine (ex.StackTrace);
                                    continue;
                                }

                                var filename = Path.GetFileName (sentStory.FilePath);
                                var fileDocument = new Document (filename, contents);
                                documents[fileDocument.Id] = fileDocument;

                                // The stored attachment carries the file name and the id of the
                                // document saved next to it.
                                var sentAttachment = sentStory.WithFilename (filename).WithDocumentId (fileDocument.Id);

                                accessors.Documents.AddOrUpdate (fileDocument);
                                accessors.SentStories.AddOrUpdate (sentAttachment);
                                allSentStories.Add (sentAttachment);
                            }
                        }
                    }
                    else if (value is IEnumerable<object>) {
                        foreach (ISentStory story in (IEnumerable<object>) value) {
                            accessors.SentStories.AddOrUpdate (story);
                            allSentStories.Add (story);
                        }
                    }
                    else {
                        var sentStory = (ISentStory) value;
                        accessors.SentStories.AddOrUpdate (sentStory);
                        allSentStories.Add (sentStory);
                    }
            }

            return ( allSentStories, documents );
        }
    }

}
