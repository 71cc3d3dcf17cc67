/*
 * Creates a relapse declaration for an existing incident and later builds the request that sends
 * it. PersistRelapse copies the main incident's insurance case ids into a new declaration story,
 * records the relapse case on the main incident and stores the story under the relapse case id.
 * GenerateRelapse then reads that stored declaration back by the relapse id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.DataAccess;

namespace Mibelio.Api
{
    public static class RelapseRequestExtensions
    {
        public static void PersistRelapse(this Guid companyCaseId, Guid relapseCompanyCaseId, DeclarationData data, Accessors accessors)
        {
            Incident incident = accessors.Incidents.Get(companyCaseId);
            DeclarationStory declarationStory = (DeclarationStory)accessors.SentStories.Get(incident.History.DeclarationStory.Id);
            Company company = accessors.Companies.Get(incident.CompanyId);
            List<Guid> workplaces = accessors.Workplaces.GetAllCurrent().Select(workplace => workplace.Id).ToList();
            Person person = accessors.Persons.Get(incident.PersonId);
            accessors.Institutions.Get(incident.InstitutionIds);
            IEnumerable<Institution> companyInstitutions = accessors.Institutions.GetAllOfCompany();

        // Rekeys the incident's institution-to-case map by institution type; ToDictionary throws
        // ArgumentException if two of these institutions share a type.
        var insuranceCaseIds = incident.InsuranceCaseIds
                .Select(insuranceCaseId =>
                        new { Institution = accessors.Institutions.Get(insuranceCaseId.Key), insuranceCaseId.Value })
                .ToDictionary(a => a.Institution.Type, a => a.Value);
            // The caller's data object is changed in place and gets a fresh request id of 32 hex
            // digits with no hyphens, because of the N format.
            data.RequestID = Guid.NewGuid().ToString("N");

            DeclarationStory relapseStory = new DeclarationStory(Guid.NewGuid(), DateTime.Now, data, insuranceCaseIds, incident.PersonId, incident.CompanyId, incident.InstitutionIds, incident.WorkplaceIds);
            relapseStory.InsuranceCaseIds = insuranceCaseIds;

            // RelapseIds is copied, extended and assigned back, and the main incident is saved
            // before the relapse story is persisted.
            List<Guid> newRelapseIds = incident.History.RelapseIds.ToList();
            newRelapseIds.Add(relapseCompanyCaseId);
            incident.History.RelapseIds = newRelapseIds;
            accessors.Incidents.AddOrUpdate(incident);

            Request.Persist(relapseStory, relapseCompanyCaseId,
                companyInstitutions.Select(institution => institution.Id), accessors);
        }

        /// <summary>
        /// Builds the request of the relapse declaration stored under the relapse's own case id.
        /// Before returning, it marks that declaration as sending, which keeps the polling in
        /// IncidentsLifetime held back for the relapse until its answer; the main case is left as
        /// it is.
        /// </summary>
        public static IEnumerable<XmlData> GenerateRelapse(this Guid companyCaseId, Guid relapseCompanyCaseId, string monitoringId, Accessors accessors)
        {
            var (declaration, company, workplaces, person, institutions, companyInstitutions) =
                Request.GetDeclarationInfo(relapseCompanyCaseId, accessors);

            Incident incident = accessors.Incidents.Get(relapseCompanyCaseId);
            // The incident's status is saved before the transmission date is stamped on the stored
            // declaration, and both writes happen before the caller receives the request.
            incident.History.DeclarationStory.Status = StoryStatus.Sending;
            accessors.Incidents.AddOrUpdate(incident);

            declaration.Data.TransmissionDate = DateTime.Now;
            accessors.SentStories.AddOrUpdate(declaration);

            // One XmlData carries the declaration's story id, the relapse case id and the ids of
            // the relapse's institutions.
            return new List<XmlData> { new XmlData(new List<Guid> { declaration.StoryID },
                declaration.ToDTO(relapseCompanyCaseId, company, workplaces, person, institutions, companyInstitutions, person.GetInstitutionRefs(), monitoringId), relapseCompanyCaseId, institutions.Select(institution => institution.Id))
            };
        }
    }
}
