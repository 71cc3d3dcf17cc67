/*
 * Builds the accident and illness registration objects of the Kle.Xsd schema from an institute
 * reference plus case data supplied by the caller. Accident registrations get their declaration
 * item from ToAccidentRegistrationDTO, which turns the declaration type into an incident or a
 * relapse element. Illness registrations choose between a start-of-incapacity date and a date of
 * birth.
 */
using System;
using Kle.Xsd.V1;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;

namespace Mibelio.Data.DTO
{
    public static class InstituteRefDTOExtensions
    {
        /// <summary>
        /// Flags such as caseOfIncapacitiesToWork and testCase are sent as an empty element when
        /// true and left null, so omitted, when false. A blank or whitespace insurance code becomes
        /// a single empty element in Items instead of the text.
        /// </summary>
        public static AccidentRegistrationType ToAccidentDTO(this InstituteRef self, Guid companyCaseId, string insuranceCaseId, bool caseOfIncapacitiesToWork, IncidentDate incidentDate, DateTime relapseDate, DeclarationType declarationType, bool testCase)
        {
            return new AccidentRegistrationType
            {
                CompanyCaseID = companyCaseId.ToString(),
                institutionIDRef = self.InstitutionIDRef,
                incidentCaseIDMapRef = self.IncidentCaseIDMapRef,
                CaseOfIncapacitiesToWork = caseOfIncapacitiesToWork ? new EmptyType() : null,
                Item = declarationType.ToAccidentRegistrationDTO(incidentDate, relapseDate, insuranceCaseId),
                Items = new object[]
                    {
                        string.IsNullOrWhiteSpace(self.InsuranceCode) ? (object)new EmptyType() : self.InsuranceCode
                    },
                TestCase = testCase ? new EmptyType() : null
            };
        }

        /// <summary>
        /// The date item uses beginIncapacitiesToWork when it has a value, and ItemElementName is
        /// tagged to match. Otherwise dateOfBirth is used, and reading its Value throws
        /// InvalidOperationException if it is also null.
        /// </summary>
        public static IllnessRegistrationType ToIllnessDTO(this InstituteRef self, Guid companyCaseId, string insuranceCaseId, DateTime? beginIncapacitiesToWork, DateTime? dateOfBirth, bool testCase)
        {
            return new IllnessRegistrationType
            {
                CompanyCaseID = companyCaseId.ToString(),
                InsuranceCaseID = insuranceCaseId,
                institutionIDRef = self.InstitutionIDRef,
                incidentCaseIDMapRef = self.IncidentCaseIDMapRef,
                InsuranceCode = new[]
                    {
                        self.InsuranceCode
                    },
                Item = beginIncapacitiesToWork.HasValue ? beginIncapacitiesToWork.Value : dateOfBirth.Value,
                ItemElementName = beginIncapacitiesToWork.HasValue ? ItemChoiceType1.BeginIncapacitiesToWork : ItemChoiceType1.DateOfBirth,
                TestCase = testCase ? new EmptyType() : null
            };
        }

        /// <summary>
        /// The incident date is converted once and shared by both branches. relapseDate and
        /// insuranceCaseId only reach the relapse element. Any other declaration type throws
        /// ArgumentException.
        /// </summary>
        private static object ToAccidentRegistrationDTO(this DeclarationType declarationType, IncidentDate incidentDate, DateTime relapseDate, string insuranceCaseId)
        {
            var incidentDateDto = incidentDate.ToDTO();

            switch (declarationType)
            {
                case DeclarationType.Incident:
                    return new IncidentAccidentRegistrationType
                    {
                        IncidentDate = incidentDateDto
                    };
                case DeclarationType.Relapse:
                    return new RelapseAccidentRegistrationType
                    {
                        IncidentDate = incidentDateDto,
                        RelapseDate = relapseDate,
                        InsuranceCaseID = insuranceCaseId
                    };
                default:
                    throw new ArgumentException($"Cannot support declaration of type ${declarationType}");
            }
        }
    }
}
