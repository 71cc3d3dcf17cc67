/*
 * Input for a declaration: the person, the declaration data, the company case and its main case,
 * and other insurance institutions. Newtonsoft.Json builds it through the constructor marked
 * JsonConstructor, matching JSON properties to its parameters by name.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Mibelio.Data.CS;
using Mibelio.Data.Stories;

namespace Mibelio.Api
{
    public class DeclarationParameters
    {
        public Guid PersonId;

        public DeclarationData Data;

        public Guid CompanyCaseID;

        public Guid MainCompanyCaseID;

        public IEnumerable<InsuranceMinimal> OtherInstitutions;

        public DeclarationParameters()
        {
        }

        [JsonConstructor]
        public DeclarationParameters(Guid personId, DeclarationData data, Guid companyCaseId, Guid mainCompanyCaseId,
            IEnumerable<InsuranceMinimal> otherInstitutions)
        {
            PersonId = personId;
            Data = data;
            CompanyCaseID = companyCaseId;
            MainCompanyCaseID = mainCompanyCaseId;
            // A missing list becomes an empty one here, but the parameterless constructor leaves
            // this field null.
            OtherInstitutions = otherInstitutions ?? new List<InsuranceMinimal>();
        }
    }
}
