/*
 * Reads a synchronize response from one institution and folds it into the stored incidents. For
 * each incident story in the response it sets that institution's response state, insurance case id
 * and case status on the incident. It stores the received stories and awaiting requests through
 * ParseAndPersist, adds them to the incident history and saves the incident. It also compares the
 * story ids the institution reports as received with the stories sent to it, and returns the
 * unacknowledged ones per incident id. Most gaps in the response are logged and skipped, but an
 * unknown or malformed incident id throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using Alririo;
using Alririo.Diagnostics;
using Mibelio.Base;
using Mibelio.Data;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;

namespace Mibelio.Api {

    public static class SynchronizeResponseExtensions {

        public static IDictionary<Guid, IEnumerable<Guid>> ParseAsSynchronizeResponseAndPersist (this XDocument response, Accessors accessors) {
            var missingStories = new Dictionary<Guid, IEnumerable<Guid>> (); // Incidents Ids to lists of missing stories.

            var synchronizeResponse = new Kle.Xsd.V1.SynchronizeIncidentResponseType ();
            response.Deserialize (synchronizeResponse.GetType (), out synchronizeResponse);

            var consumer = synchronizeResponse.SynchronizeIncidentConsumer;
            var insuranceId = consumer?.Institution?.InsuranceID;
            var institutionDomain = consumer?.Institution?.Domain;
            // Without both insurance id and domain the institution cannot be resolved, so an empty
            // map is returned and nothing is stored.
            if (string.IsNullOrWhiteSpace (insuranceId) || institutionDomain == null) {
                TraceMT.WriteLine ("InsuranceId or institution domain is null");
                return missingStories;
            }

            var institutionId = accessors.Institutions.GetByInsuranceIDAndDomain (insuranceId, (Kle.Xsd.V1.DomainType) institutionDomain);
            var storiesResponses = consumer?.IncidentStories;
            if (storiesResponses == null) {
                TraceMT.WriteLine ("No stories received");
                return missingStories;
            }

            foreach (var story in storiesResponses) {
                var strCompanyCaseId = story.IncidentContext?.CompanyCaseID;
                if (string.IsNullOrWhiteSpace (strCompanyCaseId)) {
                    TraceMT.WriteLine ("Story companyCaseId is null");
                    continue;
                }

                // Guid.Parse throws FormatException on a malformed id, and an unknown incident
                // throws too; either one stops the loop, and incidents already saved for earlier
                // stories stay saved.
                Guid companyCaseId = Guid.Parse (strCompanyCaseId);
                if (!accessors.Incidents.Contains (companyCaseId)) {
                    throw new Exception ($"Synchronize response received for unknown incident Id {companyCaseId} ");
                }

                var coverageStatus = story.State?.Coverage;
                var processStatus = story.State?.Process;
                if (coverageStatus == null || processStatus == null) {
                    TraceMT.WriteLine ("Story state is null");
                    continue;
                }

                var caseStatus = new CaseStatus ((Kle.Xsd.V1.MainStateType) processStatus, (Kle.Xsd.V1.YesNoUnknownType) coverageStatus);

                var incident = accessors.Incidents.Get (companyCaseId);
                var status = story.IncidentContext.GetResponseStatus ();
                incident.ResponseState[institutionId] = status;
                incident.InsuranceCaseIds[institutionId] = story.IncidentContext?.InsuranceCaseID;
                incident.CaseStatus[institutionId] = caseStatus;
                // The overall status is recomputed after this institution's entries are set.
                incident.Status = incident.GetStatus ();

                // Example: stories A and C were sent and B was rejected, and the institution
                // reports only A as received; C is then recorded as missing, while B is ignored
                // because of its status.
                var sentInstitutionStories = incident.History.SentStories.Where (sentStory => sentStory.InstitutionId == institutionId);
                var receivedStoryIds = story.IncidentContext?.ReceivedStoryIDs?.ToList () ?? new List<string> ();
                foreach (var sentInstitutionStory in sentInstitutionStories) {
                    // Guid.ToString gives the lowercase hyphenated form and Contains compares
                    // exactly, so a reported id in another case or format counts as missing.
                    if (!receivedStoryIds.Contains (sentInstitutionStory.StoryId.ToString ())) {
                        if (sentInstitutionStory.Status != StoryStatus.Failure && sentInstitutionStory.Status != StoryStatus.Rejected) {
                            var storyIds = new List<Guid> ();
                            if (missingStories.ContainsKey (companyCaseId))
                                storyIds = missingStories[companyCaseId].ToList ();
                            storyIds.Add (sentInstitutionStory.StoryId);
                            missingStories[companyCaseId] = storyIds;
                        };
                    }
                }

                var (receivedStoryTypes, awaitingStories, changedCase) = story.ParseAndPersist (accessors);
                // A new case id from ProcessCtrl overrides the one just taken from the incident
                // context.
                if (!string.IsNullOrWhiteSpace (changedCase)) {
                    incident.InsuranceCaseIds[institutionId] = changedCase;
                }

                var receivedStories = receivedStoryTypes
                    .Select (storyInformation => new InstitutionStoryStatus (institutionId, storyInformation.Item1, storyInformation.Item2, StoryStatus.Received))
                    .ToList ();
                incident.History.AddReceivedStories (receivedStories);

                incident.History.AddAwaitingStories (institutionId, awaitingStories);

                // Each incident is saved before the next story is read.
                accessors.Incidents.AddOrUpdate (incident);
            }
            return missingStories;
        }

        [ SuppressMessage ("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>") ]
        static ResponseStatus GetResponseStatus (this Kle.Xsd.V1.IncidentContextResponseType response) {
            if (response.Error.Ensure ().Any ())
                return ResponseStatus.Error;
            else
                return ResponseStatus.Success;
        }

        /// <summary>
        /// Converts each story kind in the response into a received-story record and stores it. It
        /// returns the (id, type) pairs, the awaiting requests taken from ProcessCtrl, and the
        /// changed insurance case id or null.
        /// </summary>
        static (IEnumerable<(Guid, StoryType)> storyTypeReceived, IEnumerable<AwaitingStory> awaitingStories, string changedCaseId) ParseAndPersist (this Kle.Xsd.V1.IncidentStoriesResponseType story, Accessors accessors) {
            var storyTypeReceived = new List<(Guid, StoryType)> ();
            var awaitingStories = new List<AwaitingStory> ();
            string changedCaseId = null;

            if (story.Settlement != null) {
                foreach (var settlement in story.Settlement) {
                    var received = settlement.FromDTO ();
                    // FromDTO may yield null, and such a settlement is dropped.
                    if (received != null) {
                        accessors.ReceivedStories.AddOrUpdate (received);
                        storyTypeReceived.Add ((received.Id, StoryType.Settlement));
                    }
                }
            }

            if (story.ProcessCtrl != null) {
                // ProcessCtrl, Repayment and DialogMessage entries with a blank StoryID are logged
                // and skipped; Settlement, CoveredDailyAllowance and CrossChannelLink get no such
                // check here.
                if (string.IsNullOrWhiteSpace (story.ProcessCtrl.StoryID))
                    TraceMT.WriteLine ("Story id is null");
                else {
                    var received = new ProcessCtrlReceived (story.ProcessCtrl.StoryID, story.ProcessCtrl.Creation, story.ProcessCtrl);
                    accessors.ReceivedStories.AddOrUpdate (received);

                    storyTypeReceived.Add ((received.Id, StoryType.ProcessCtrl));
                    var awaitStory = story.ProcessCtrl.AwaitStory;
                    if (awaitStory != null) {
                        // Each non-null property of AwaitStory is one awaited story: its name is
                        // parsed as a StoryType and its value is cast to AwaitPartControlType, so
                        // property names must match StoryType member names.
                        foreach (var prop in awaitStory?.GetType ().GetProperties ()) {
                            var name = prop.Name;
                            var value = prop.GetValue (awaitStory);

                            if (value != null) {
                                var awaiting = new AwaitingStory (((Kle.Xsd.V1.AwaitPartControlType) value).ExpirationDate, name.ToEnum<StoryType> ());
                                awaitingStories.AddSingleAwaiting (awaiting);
                            }
                        }
                    }

                    // Stays null unless the institution reports a new insurance case id.
                    changedCaseId = story.ProcessCtrl.ChangeInsuranceCaseID?.New;
                }
            }

            if (story.Repayment != null) {
                foreach (var repayment in story.Repayment) {
                    if (string.IsNullOrWhiteSpace (repayment.StoryID))
                        TraceMT.WriteLine ("Story id is null");
                    else {
                        var received = repayment.FromDTO ();
                        accessors.ReceivedStories.AddOrUpdate (received);
                        storyTypeReceived.Add ((received.Id, StoryType.Repayment));
                    }
                }
            }

            if (story.DialogMessage != null) {
                foreach (var dialog in story.DialogMessage) {
                    if (string.IsNullOrWhiteSpace (dialog.StoryID))
                        TraceMT.WriteLine ("Story id is null");
                    else {
                        var received = new DialogMessageReceived (dialog.StoryID, dialog.Creation, dialog);
                        accessors.ReceivedStories.AddOrUpdate (received);
                        storyTypeReceived.Add ((received.Id, StoryType.DialogMessage));
                    }
                }
            }

            if (story.CoveredDailyAllowance != null) {
                var coveredDailyAllowance = story.CoveredDailyAllowance.FromDTO ();
                accessors.ReceivedStories.AddOrUpdate (coveredDailyAllowance);
                storyTypeReceived.Add ((coveredDailyAllowance.Id, StoryType.CoveredDailyAllowance));
            }

            if (story.CrossChannelLink != null) {
                foreach (var crossChannelLink in story.CrossChannelLink) {
                    var received = crossChannelLink.FromDTO ();
                    accessors.ReceivedStories.AddOrUpdate (received);
                    storyTypeReceived.Add ((received.Id, StoryType.CrossChannelLink));
                }
            }

            return ( storyTypeReceived, awaitingStories, changedCaseId );
        }
    }
}
