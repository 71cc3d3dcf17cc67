/*
 * Holds an insurance institution, plus a slimmer InsuranceMinimal with its type, two IDs and
 * company name. Equals on Institution compares type, IDs, company name, identities and codes. Id,
 * IncidentCaseIDMapRef, NewId and IsCompanyInstitution are left out, so the same institution built
 * twice is equal despite its fresh Guids.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Data.CS
{
    public class Institution : IEquatable<Institution>
    {
        public Guid Id;
        public string IncidentCaseIDMapRef;

        /// <summary>
        /// Written to JSON as the enum name.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public InstitutionType Type;
        public string InstitutionID;
        public string InsuranceID;
        public string InsuranceCompanyName;
        public string CustomerIdentity;
        public string ContractIdentity;
        public IEnumerable<string> Codes;
        public Guid NewId;
        public bool IsCompanyInstitution;

        public Institution(InstitutionType type, string institutionId, string insuranceId, string insuranceCompanyName, string customerIdentity, string contractIdentity, IEnumerable<string> codes, bool isCompanyInstitution = false, Guid newId = default(Guid))
        {
            Id = Guid.NewGuid();
            // A new reference is made on every construction: "#" plus a hyphenated Guid, unlike
            // InstituteRef's 32-digit form without hyphens.
            IncidentCaseIDMapRef = $"#{Guid.NewGuid().ToString()}";
            Type = type;
            InstitutionID = institutionId;
            InsuranceID = insuranceId;
            InsuranceCompanyName = insuranceCompanyName;
            CustomerIdentity = customerIdentity;
            ContractIdentity = contractIdentity;
            // Null codes become an empty list, so Codes is not null right after construction.
            Codes = codes ?? new List<string>();
            NewId = newId;
            IsCompanyInstitution = isCompanyInstitution;
        }

        public bool Equals(Institution other)
        {
            return (Type == other.Type &&
                    InstitutionID == other.InstitutionID &&
                    InsuranceID == other.InsuranceID && 
                    InsuranceCompanyName == other.InsuranceCompanyName && 
                    CustomerIdentity == other.CustomerIdentity && 
                    ContractIdentity == other.ContractIdentity && 
                    (Codes != null ? Codes == other.Codes || (other.Codes != null && Codes.SequenceEqual(other.Codes)) : other.Codes == null));
        }

        /// <summary>
        /// Sets the flag on this instance and returns it, so it can follow a constructor call, as
        /// in new Institution(...).SetAsCompanyInstitution().
        /// </summary>
        public Institution SetAsCompanyInstitution()
        {
            IsCompanyInstitution = true;
            return this;
        }
    }

    /// <summary>
    /// Has no equality of its own, so two instances compare by reference.
    /// </summary>
    public class InsuranceMinimal
    {
        public InstitutionType Type;
        public string InsuranceID;
        public string InstitutionID;
        public string CompanyName;

        public InsuranceMinimal(InstitutionType type, string insuranceId, string institutionId, string companyName)
        {
            Type = type;
            InsuranceID = insuranceId;
            InstitutionID = institutionId;
            CompanyName = companyName;
        }
    }
}
