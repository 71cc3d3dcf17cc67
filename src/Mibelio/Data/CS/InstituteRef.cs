/*
 * Points a person to an institution by ID, a map reference and an insurance code. Two are equal
 * when all three strings match.
 */
using System;

namespace Mibelio.Data.CS
{
    public class InstituteRef : IEquatable<InstituteRef>
    {
        public string InstitutionIDRef;
        public string IncidentCaseIDMapRef;
        public string InsuranceCode;

        public InstituteRef(string institutionIDRef, string incidentCaseIDMapRef, string insuranceCode)
        {
            InstitutionIDRef = institutionIDRef;
            // A null or blank reference becomes "#" plus the 32 hex digits of a new Guid. Two refs
            // built without one will therefore differ under Equals.
            IncidentCaseIDMapRef = string.IsNullOrWhiteSpace(incidentCaseIDMapRef) ? $"#{Guid.NewGuid().ToString("N")}" : incidentCaseIDMapRef;
            InsuranceCode = insuranceCode;
        }

        public bool Equals(InstituteRef other)
        {
            return (InstitutionIDRef == other.InstitutionIDRef && 
                    IncidentCaseIDMapRef == other.IncidentCaseIDMapRef &&
                    InsuranceCode == other.InsuranceCode);
        }
    }
}
