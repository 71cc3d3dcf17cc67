/*
 * Builds incident declarations for one company case and turns them into outgoing messages.
 * PersistDeclaration gathers the current company, workplaces and chosen institution ids into a
 * DeclarationStory, gives the request a fresh id and stores it through Request.Persist.
 * GenerateDeclaration loads the declaration for a case id through Request.GetDeclarationInfo and
 * marks the incident as sending. It then chooses how institutions are referenced, stamps the send
 * time and wraps the story's DTO in XmlData, using GetInsurancesRefs to group institutions by
 * type.
 */
using System;
using System.Linq;

using System.Collections.Generic;
using Newtonsoft.Json;

using Alririo.Diagnostics;
using Alririo.Xml.Linq;

using Kle.Xsd.V1;
using InstitutionType = Mibelio.Data.CS.InstitutionType;

using Mibelio.Base;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;
using Mibelio.Storage;

namespace Mibelio.Api
{
	public static class DeclarationRequestExtensions
	{
		public static void PersistDeclaration(this Guid personId, Guid companyCaseId, DeclarationData data,
		                                      IEnumerable<Guid> otherInsurances, Accessors accessors)
		{
			var insuranceCaseIds = new Dictionary<InstitutionType, string>();

			var company = accessors.Companies.GetCurrent();
			var workplaces = accessors.Workplaces.GetAllCurrent().Select(workplace => workplace.Id).ToList();

			var person = accessors.Persons.Get(personId);

			// A non-null otherInsurances is used as given, even when empty; only null falls back
			// to every institution id for the incident type.
			var institutionIds = otherInsurances ?? accessors.Institutions.GetAllIds(data.IncidentType);
			accessors.Institutions.Get(institutionIds);

			var institutions = accessors.Institutions.GetAllOfCompany();

			// Overwrites any RequestID on the caller's data with a new GUID in "N" format: 32 hex
			// digits with no hyphens.
			data.RequestID = Guid.NewGuid().ToString("N");
			var declarationStory = new DeclarationStory(companyCaseId, DateTime.Now, data,
			                                            insuranceCaseIds, personId,
			                                            company.Id, institutionIds,
			                                            workplaces);

			// The request is linked to all company institutions, not only to institutionIds.
			Request.Persist(
				declarationStory,
				companyCaseId,
				institutions.Select(institution => institution.Id),
				accessors
			);

		}

		public static IEnumerable<XmlData> GenerateDeclaration(this Guid companyCaseId, string monitoringId, Accessors accessors)
		{
			// Marks the story Sending and stamps TransmissionDate before the message is built,
			// so both are stored even if building the DTO throws.
			var declarationMessage = Request.GetDeclarationInfo(companyCaseId, accessors);
			var declarationStory = declarationMessage.Declaration;
			var companydata = declarationMessage.Company;
			var workplacedata = declarationMessage.Workplaces;
			var persondata = declarationMessage.Person;
			var institutiondata = declarationMessage.Institutions;
			var companyInstitutions = declarationMessage.CompanyInstitutions;

			var incident = accessors.Incidents.Get(companyCaseId);
			incident.History.DeclarationStory.Status = StoryStatus.Sending;
			accessors.Incidents.AddOrUpdate(incident);


			var institutionrefs = new Dictionary<InstitutionType, IEnumerable<InstituteRef>>();
			// If any loaded institution is a company institution, the refs come from the person;
			// otherwise they are built from the institutions by type. Either branch replaces the
			// empty dictionary above.
			if (institutiondata.Where(institution => institution.IsCompanyInstitution).Any())
			{
				institutionrefs = persondata.GetInstitutionRefs();
			}
			else
			{
				institutionrefs = GetInsurancesRefs(institutiondata);
			}


			declarationStory.Data.TransmissionDate = DateTime.Now;
			// The stamped story is stored in SentStories before the DTO is built below.
			accessors.SentStories.AddOrUpdate(declarationStory);

			// Returns a single XmlData holding the story id, the DTO, the case id and the ids of
			// the institutions in the declaration.
			return new List<XmlData> { new XmlData(new List<Guid> { declarationStory.StoryID },
															 declarationStory.ToDTO(companyCaseId, companydata, workplacedata, persondata, institutiondata, companyInstitutions, institutionrefs, monitoringId), companyCaseId,
															 institutiondata.Select(institution => institution.Id))};
		}


		public static Dictionary<InstitutionType, IEnumerable<InstituteRef>> GetInsurancesRefs(IEnumerable<Institution> institutions)
		{
			var institutionRefs = new Dictionary<InstitutionType, IEnumerable<InstituteRef>>();

			// Distinct drops the repeats Enum.GetValues yields when two names share one value, so
			// each type is visited once.
			foreach (var institutionType in
				(Enum.GetValues(typeof(InstitutionType)) as IEnumerable<InstitutionType>).Distinct())
			{
				// A deferred query, re-run against institutions each time the stored value is
				// enumerated.
				var refs = institutions.Where(institution => institution.Type == institutionType)
										.Select(institution =>
												new InstituteRef(institution.InstitutionID,
																 institution.IncidentCaseIDMapRef, null));

				// Types with no institution get no key; for example, two institutions of one type
				// and one of another give two keys, the first holding two refs.
				if (refs.Any())
					institutionRefs[institutionType] = refs;
			}

			return institutionRefs;
		}
	}
}
