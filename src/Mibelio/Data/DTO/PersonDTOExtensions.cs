/*
 * Builds the person entry of an incident declaration. Particulars and work are always copied, and
 * the incident type decides which insurance registrations are attached. For accidents, each of
 * three accident insurance kinds found in the supplied map yields one registration per referenced
 * institution. For diseases, the person's own KTG_AMC references yield illness registrations. Each
 * registration gets the case ID the declaration stores for that insurance kind, read through
 * GetCaseId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Mibelio.Base;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;

using Kle.Xsd.V1;
using InstitutionType = Mibelio.Data.CS.InstitutionType;

namespace Mibelio.Data.DTO
{
    public static class PersonDTOExtensions
    {
        public static PersonIncidentType ToIncidentDTO(this Person self, DeclarationStory declaration, Guid companyCaseId, Dictionary<InstitutionType, IEnumerable<InstituteRef>> insurances, bool testCase)
        {
            var person = new PersonIncidentType
            {
                workplaceIDRef = self.WorkplaceIDRef,

                Particulars = self.Particulars.ToDTO(),
                Work = self.Work.ToDTO()
            };

            // Only Accident and Disease add registrations; any other incident type returns the
            // person with just particulars and work.
            switch (declaration.Data.IncidentType)
            {
                case IncidentType.Accident:
                    // A kind missing from the map leaves its registration array unset rather than
                    // empty.
                    if (insurances.ContainsKey(InstitutionType.UVG_LAA))
                    {
                        person.UVGLAARegistration = insurances[InstitutionType.UVG_LAA].ToAccidentDTO(companyCaseId, declaration.InsuranceCaseIds.GetCaseId(InstitutionType.UVG_LAA), declaration.Data.CaseOfIncapacitiesToWork, declaration.Data.IncidentDate, declaration.Data.RelapseDate, declaration.Data.DeclarationType, testCase).ToArray();
                    }

                    if (insurances.ContainsKey(InstitutionType.UVGZ_LAAC))
                    {
                        person.UVGZLAACRegistration = insurances[InstitutionType.UVGZ_LAAC].ToAccidentDTO(companyCaseId, declaration.InsuranceCaseIds.GetCaseId(InstitutionType.UVGZ_LAAC), declaration.Data.CaseOfIncapacitiesToWork, declaration.Data.IncidentDate, declaration.Data.RelapseDate, declaration.Data.DeclarationType, testCase).ToArray();
                    }

                    if (insurances.ContainsKey(InstitutionType.KU_AC))
                    {
                        person.KUACRegistration = insurances[InstitutionType.KU_AC].ToAccidentDTO(companyCaseId, declaration.InsuranceCaseIds.GetCaseId(InstitutionType.KU_AC), declaration.Data.CaseOfIncapacitiesToWork, declaration.Data.IncidentDate, declaration.Data.RelapseDate, declaration.Data.DeclarationType, testCase).ToArray();
                    }

                    break;

                case IncidentType.Disease:
                    // Unlike the accident branch, this reads insurance references from the person,
                    // not from the insurances map. It passes the start of incapacity and the birth
                    // date instead of accident dates.
                    person.KTGAMCRegistration = self.KTG_AMC.ToIllnessDTO(companyCaseId, declaration.InsuranceCaseIds.GetCaseId(InstitutionType.KTG_AMC), declaration.Data.BeginIncapacitiesToWork, declaration.Data.DateOfBirth, testCase).ToArray();
                    break;
            }

            return person;
        }

        /// <summary>
        /// Returns the case ID stored for an institution kind, or an empty string when the
        /// declaration holds none. A case without an ID for that kind therefore still converts
        /// instead of throwing.
        /// </summary>
        private static string GetCaseId(this IDictionary<InstitutionType, string> insuranceCaseIds, InstitutionType institution)
        {
            if (!insuranceCaseIds.ContainsKey(institution))
            {
                return "";
            }

            return insuranceCaseIds[institution];
        }

        private static IEnumerable<IllnessRegistrationType> ToIllnessDTO(this IEnumerable<InstituteRef> personInsurances, Guid companyCaseId, string insuranceCaseId, DateTime? beginIncapacitiesToWork, DateTime? dateOfBirth, bool testCase)
        {
            // ToList runs the conversions at once, one per insurance reference; the caller then
            // copies the list into an array.
            return personInsurances.Select(insurance => insurance.ToIllnessDTO(companyCaseId, insuranceCaseId, beginIncapacitiesToWork, dateOfBirth, testCase)).ToList();
        }

        /// <summary>
        /// Every reference gets the same company case ID, insurance case ID and date data; only the
        /// reference itself differs between the resulting registrations.
        /// </summary>
        private static IEnumerable<AccidentRegistrationType> ToAccidentDTO(this IEnumerable<InstituteRef> personInsurances, Guid companyCaseId, string insuranceCaseId, bool caseOfIncapacitiesToWork, IncidentDate incidentDate, DateTime relapseDate, DeclarationType declarationType, bool testCase)
        {
            return personInsurances.Select(insurance => insurance.ToAccidentDTO(companyCaseId, insuranceCaseId, caseOfIncapacitiesToWork, incidentDate, relapseDate, declarationType, testCase)).ToList();
        }
    }
}
