/*
 * Stores a declaration and reads it back. Persist saves the declaration story and a new open
 * incident whose history starts with the declaration in Prepared status. GetDeclarationInfo loads
 * that incident and everything it refers to.
 */
using Alririo.Core;
using Alririo.Xml.Security;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;
using System;
using System.Collections.Generic;


namespace Mibelio.Api
{
	public static class Request
	{
		// Updating story status after sending the declaration to KLE
		public static void UpdateStoryStatus
		(
			this History history,
			IEnumerable<Guid> sentStories,
			IEnumerable<Guid> institutionIds,
			StoryStatus status
		)
		{
			// Every institution gets every story: two institutions and two stories give four
			// calls.
			foreach (var insuranceId in institutionIds)
			{
				foreach (var storyId in sentStories)
				{
					history.SetSentStoryStatus
					(
						insuranceId,
						storyId,
						status
					);
				}
			}
		}

		/// <summary>
		/// The story is saved before the incident that refers to it by StoryID.
		/// </summary>
		public static void Persist
		(
			this DeclarationStory declaration,
			Guid companyCaseId,
			IEnumerable<Guid> companyInstitutionIds,
			Accessors accessors
		)
		{
			// Save declaration (STORY)
			accessors.SentStories.AddOrUpdate (declaration);

			// Save KLE-message-id (HISTORY/STORY)
			var history = new History (new DeclarationStoryStatus (declaration.StoryID, declaration.Data.RequestID, StoryStatus.Prepared));

			// Save incident (HISTORY, with the n-th declaration. STORY_ID--other STORYs HISTORY)
			var incident = new Incident
			(
				companyCaseId,
				declaration.PersonId,
				declaration.CompanyId,
				declaration.InstitutionIds,
				declaration.WorkplaceIds,
				companyInstitutionIds,
				history,
				declaration.Data.IncidentDate,
				declaration.Data.IncidentType,
				IncidentStatus.Open
			);

			accessors.Incidents.AddOrUpdate (incident);
		}

		public static (DeclarationStory Declaration, Company Company, IEnumerable<Workplace> Workplaces, Person Person, IEnumerable<Institution> Institutions, IEnumerable<Institution> CompanyInstitutions) GetDeclarationInfo
		(
			this Guid companyCaseId,
			Accessors accessors
		)
		{
			try
			{
				var incident = accessors.Incidents.Get (companyCaseId);
				// The stored story is cast, so a story of another type throws here and lands in
				// the catch below.
				var declaration = (DeclarationStory) accessors.SentStories.Get (incident.History.DeclarationStory.Id);
				var company = accessors.Companies.Get (incident.CompanyId);
				var workplaces = accessors.Workplaces.Get (incident.WorkplaceIds);
				var person = accessors.Persons.Get (incident.PersonId);
				// Institutions come from the declaration story; company institutions come from the
				// incident.
				var institutions = accessors.Institutions.Get (declaration.InstitutionIds);
				var companyInstitutions = accessors.Institutions.Get (incident.CompanyInstitutionIds);

				return (declaration, company, workplaces, person, institutions, companyInstitutions);
			}
			catch (Exception)
			{
				// Any failure in these lookups is reported with this one message, and the original
				// exception is not attached.
				throw new Exception ("Declaration must be prepared before sent");
			}
		}
	}
}
