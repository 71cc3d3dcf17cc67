/*
 * Assembles a complete incident declaration request from a declaration story and its company,
 * workplace, person and institution data. The company part carries the company description with
 * its workplaces, one staff entry for the person, and all supplied institutions. The addressed
 * institutions go separately into the job's addressee list. The request context reuses the story's
 * transmission date and request ID with the person's language code.
 */
using System;
using System.Collections.Generic;

using Mibelio.Data.CS;
using Mibelio.Data.Stories;

using Kle.Xsd.V1;
using InstitutionType = Mibelio.Data.CS.InstitutionType;

namespace Mibelio.Data.DTO
{
    public static class DeclarationDTOExtensions
    {
        public static DeclareIncidentRequestType ToDTO(this DeclarationStory declaration, Guid companyCaseId, Company company, IEnumerable<Workplace> workplaces, Person person, IEnumerable<Institution> addressedInstitutions, IEnumerable<Institution> allInstitutions, Dictionary<InstitutionType, IEnumerable<InstituteRef>> personInstitutions, String monitoringId)
        {
            var companyDTO = new CompanyType
            {
                CompanyDescription = company.ToDTO(workplaces),
                Staff = new PersonIncidentType[] { person.ToIncidentDTO(declaration, companyCaseId, personInstitutions, declaration.Data.TestCase) },
                Institutions = allInstitutions.ToCustomerDTO()
            };

            var incidentDeclarationDTO = new IncidentDeclarationType
            {
                schemaVersion = 0.0m,
                Company = companyDTO,
                GeneralIncidentDeclarationDescription = new GeneralIncidentDeclarationDescriptionType { CreationDate = declaration.Data.TransmissionDate }
            };

            return new DeclareIncidentRequestType
            {
                RequestContext = ContextDTOExtensions.ToContextDTO(company.Name, declaration.Data.TransmissionDate, monitoringId, declaration.Data.RequestID, person.Particulars.LanguageCode),
                Job = new JobType { Addressees = addressedInstitutions.ToAddresseeDTO() },
                IncidentDeclaration = incidentDeclarationDTO
            };
        }
    }
}
