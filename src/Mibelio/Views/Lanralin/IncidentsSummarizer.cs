/*
 * Turns stored incidents into summary views. SummarizeIncidents selects incidents by status or
 * openness and keys the results by CompanyCaseID; SummarizeFull gathers per-institution state, the
 * stories sent and received, awaiting stories and the declaration, whose summary pulls person,
 * company, workplaces and institutions through the accessors. The private helpers supply the
 * defaults used when an institution has no recorded response or case state.
 */
using System.Collections.Generic;
using System.Linq;
using Kle.Xsd.V1;
using Mibelio.Data;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;
using Mibelio.Storage;

namespace Mibelio.Views.Lanralin
{
	public static partial class IncidentsSummarizer
	{
		public static IDictionary<System.Guid, IncidentShortSummary> SummarizeIncidents(IncidentStatus incidentStatus,
		                                                                                Accessors accessors)
		{
			// The status is matched by its enum name against the stored Status field.
			var condition = new Condition("Status", Operator.Equal, incidentStatus.ToString());

			// ToDictionary throws if two matching incidents share a CompanyCaseID.
			return accessors.Incidents
			                .GetByConditions(condition)
			                .ToDictionary(incident => incident.CompanyCaseID,
			                              incident => SummarizeShort(incident, accessors));
		}

		public static IDictionary<System.Guid, IncidentFullSummary> SummarizeIncidents(Accessors accessors)
		{
			return accessors.Incidents.GetOpen().ToDictionary(incident => incident.CompanyCaseID,
			                                                  incident => SummarizeFull(incident, accessors));
		}

		public static IEnumerable<System.Guid> SummarizeIncidentsToUpdate(Accessors accessors)
		{
			// Materialized with ToList, so the ids are fetched now rather than on each
			// enumeration.
			return accessors.Incidents.GetIncidentsToUpdate().Select(incident => incident.CompanyCaseID).ToList();
		}

		public static IncidentFullSummary SummarizeFull(this Incident self, Accessors accessors)
		{
			// The declaration is loaded from the sent stories by the history's declaration id and
			// cast to DeclarationStory.
			var declaration = self.History.GetDeclaration(accessors);

			var institutionSummaries = new Dictionary<System.Guid, IncidentInstitutionSummary>();
			foreach (var institutionId in self.InstitutionIds)
			{
				var institution = accessors.Institutions.Get(institutionId);

				var responseStatus = self.GetStatus(institutionId);

				// An institution with no case status entry yet is reported as Declared.
				var mainState = MainStateType.Declared;
				if (self.CaseStatus.ContainsKey(institutionId)) mainState = self.CaseStatus[institutionId].Process;

				var incidentDate = self.IncidentDate;

				// These id queries stay lazy and are not materialized here.
				var sentStoryIds = self.History.SentStories.Where(sentStory => sentStory.InstitutionId == institutionId).Select(sentStory => sentStory.StoryId);
				var receivedStoryIds = self.History.ReceivedStories.Where(receivedStory => receivedStory.InstitutionId == institutionId).Select(receivedStory => receivedStory.StoryId);

				var institutionSummary = new IncidentInstitutionSummary(responseStatus, institution, mainState,
				                                                   incidentDate, sentStoryIds, receivedStoryIds);
				institutionSummaries[institutionId] = institutionSummary;
			}

			// A story can appear several times in the history, so ids are deduplicated before each
			// load, while the status maps group every history entry per story id.
			var sentStories = self.History.SentStories.Select(storyState => storyState.StoryId).Distinct().Select(sId => accessors.SentStories.Get(sId)).ToList();

			var sentStoryStatuses = self.History.SentStories.GroupBy(story => story.StoryId).ToDictionary(group => group.Key, group => StoryStatusSummary.FromGroup(group));

			var receivedStories = self.History.ReceivedStories.Select(storyState => storyState.StoryId).Distinct().Select(sId => accessors.ReceivedStories.Get(sId)).ToList();

			var receivedStoryStatuses = self.History.ReceivedStories.GroupBy(story => story.StoryId).ToDictionary(group => group.Key, group => StoryStatusSummary.FromGroup(group));

			// Awaiting lists from all keys are flattened and then reduced on StoryType.
			var awaitingStories = self.History.AwaitingStories.Values.SelectMany(s => s).Distinct(s => s.StoryType).ToList();

			// Keyed by institution Type, so two insurers of the same type would make ToDictionary
			// throw.
			var insuranceCases = self.InsuranceCaseIds.ToDictionary(keyValue => accessors.Institutions.Get(keyValue.Key).Type, keyValue => keyValue.Value);

			return new IncidentFullSummary(self.CompanyCaseID, declaration.Summarize(self.History.DeclarationStory.Status, accessors), insuranceCases,
			                               self.IncidentCaseID, institutionSummaries,
			                               self.History.RelapseIds, self.Status, sentStories,
			                               receivedStories, awaitingStories,
			                               sentStoryStatuses, receivedStoryStatuses);
		}

		private static DeclarationStory GetDeclaration(this History self, Accessors accessors)
		{
			return (DeclarationStory) accessors.SentStories.Get(self.DeclarationStory.Id);
		}

		private static ResponseStatus GetStatus(this Incident self, System.Guid institutionId)
		{
			// Institutions without a recorded response are treated as Sent.
			if (self.ResponseState.ContainsKey(institutionId)) return self.ResponseState[institutionId];

			return ResponseStatus.Sent;
		}

		/// <summary>
		/// Combines the declaration's own fields with the status passed in from the history and the
		/// looked-up company context.
		/// </summary>
		private static DeclarationSummary Summarize(this DeclarationStory self,
		                                            StoryStatus declarationStatus,
		                                            Accessors accessors)
		{
			var person = accessors.Persons.Get(self.PersonId);

			var institutions = self.InstitutionIds.Select(iId => accessors.Institutions.Get(iId)).ToList();

			var workplaces = self.WorkplaceIds.Select(wId => accessors.Workplaces.Get(wId)).ToList();

			var company = accessors.Companies.Get(self.CompanyId);

			var companySummary = new CompanySummary(new CompanyDescription(workplaces, company), person, institutions);

			return new DeclarationSummary(self.StoryID, self.StoryType, declarationStatus, self.Creation, companySummary,
			                              self.Data);
		}
	}
}
