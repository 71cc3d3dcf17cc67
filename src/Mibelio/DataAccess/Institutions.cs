/*
 * Stores versions of insurance institutions and selects them for customer and addressee data. A
 * record is current while its NewId is Guid.Empty, and AddRange marks a replaced record by setting
 * its NewId to the newcomer's Id. The lookups by reference, by insurance ID and by incident type
 * return only current records. GetAllByIncident narrows these to the company's own institutions of
 * the types that fit the incident, and the DTO methods hand the selection to conversion
 * extensions.
 */
using Kle.Xsd.V1;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace Mibelio.DataAccess
{
    public class Institutions : Accessor<Institution>
    {
        public static string TableName = "Institutions";

        public Institutions(IStorage storage, Accessors accessors)
            : base(TableName, storage, accessors)
        {
        }

        public Guid GetFirst()
        {
            return GetAll().First().Id;
        }

        public IEnumerable<Institution> Get(IEnumerable<Guid> ids) 
        {
            return ids.Select(id => Get(id)).ToList();
        }

        public Guid GetByInstitutionIdRef(string institutionIdRef)
        {
            // Picks the current version with that InstitutionID; First throws when none matches.
            return GetByConditions(new Condition("InstitutionID", Operator.Equal, institutionIdRef), new Condition("NewId", Operator.And, default(Guid))).First().Id;
        }

        public Guid GetByInsuranceIDAndDomain(string insuranceId, DomainType domain)
        {
            // FromDTO turns the domain into the value compared with the stored Type.
            return GetByConditions(new Condition("InsuranceID", Operator.Equal, insuranceId), new Condition("Type", Operator.And, domain.FromDTO()), new Condition("NewId", Operator.And, default(Guid))).First().Id;
        }

        public IEnumerable<Guid> GetAllIds(IncidentType incidentType)
        {
            return GetAllByIncident(incidentType).Select(i => i.Id).ToList();
        }

        public IEnumerable<Institution> GetAllOfCompany()
        {
            // This is lazy and not filtered on NewId, so superseded versions are included and
            // storage is read again on each enumeration.
            return GetAll().Where(institution => institution.IsCompanyInstitution);
        }

        public IEnumerable<Guid> AddRange(IEnumerable<Institution> elements) 
        {
            // One snapshot of current versions is matched against every element, so an element
            // added earlier in this call is not seen by later ones.
            var institutions = GetAll().Where(i => i.NewId == default(Guid)).ToList();
            var addedIds = new List<Guid>();

            // Returns one Id per element in input order: either the Id of an equal current
            // institution or the Id the element was stored under.
            foreach (var element in elements)
            {
                var institutionsAlreadyPresent = institutions
                .Where(i => i.Equals(element))
               .FirstOrDefault();

                var replacedInstitution = institutions
                .Where(i => i.InstitutionID == element.InstitutionID)
                .FirstOrDefault();

                // Example: a current record A has InstitutionID X, and element B has X but differs
                // otherwise. A.NewId becomes B.Id, A and B are both upserted, and B.Id is
                // returned.
                if (institutionsAlreadyPresent == null)
                {
                    if (replacedInstitution != null)
                    {
                        // Without a fresh Id, the element would be written over the record it
                        // replaces and that record's NewId would point at itself. The caller's
                        // element object has its Id changed here.
                        if (replacedInstitution.Id == element.Id)
                        {
                            element.Id = Guid.NewGuid();
                        }
                        replacedInstitution.NewId = element.Id;
                        Upsert(replacedInstitution.Id, replacedInstitution);
                    }

                    Upsert(element.Id, element);
                    addedIds.Add(element.Id);
                }
                else
                {
                    addedIds.Add(institutionsAlreadyPresent.Id);
                }
            }

            return addedIds;
        }

        public CustomerIdentificationType ToCustomerDTO()
        {
            // Unlike GetAllByIncident, this filters only on IsCompanyInstitution, so superseded
            // versions are passed to the conversion too.
            return GetAll().Where(institution => institution.IsCompanyInstitution).ToCustomerDTO();
        }

        public AddresseeType ToAddresseeDTO(IncidentType incidentType)
        {
            return GetAllByIncident(incidentType).ToAddresseeDTO();
        }
        
        /// <summary>
        /// Serves GetAllIds and ToAddresseeDTO. The condition names are the stored property names.
        /// </summary>
        private IEnumerable<Institution> GetAllByIncident(IncidentType incidentType)
        {
            var currentCompanyConditions = new List<Condition>
            {
                new Condition("NewId", Operator.Equal, default(Guid)),
                new Condition("IsCompanyInstitution", Operator.And, true),
            };

            List<Condition> conditionList;
            // An accident selects Type "UVG-LAA", "UVGZ-LAAC" or "KU-AC" (the accident insurers the
            // person's accident registrations go to); every other type selects only "KTG-AMC".
            if (incidentType == IncidentType.Accident)
            {
                conditionList = new List<Condition>
                    {
                        new Condition("Type", Operator.And, "UVG-LAA"),
                        new Condition("Type", Operator.Or, "UVGZ-LAAC"),
                        new Condition("Type", Operator.Or, "KU-AC"),
                    };
            }
            else
            {
                conditionList = new List<Condition>
                    {
                        new Condition("Type", Operator.And, "KTG-AMC"),
                    };
            }

            // The company and current-version filters come first, and the Type conditions are
            // joined onto them with And or Or as given. AND binds tighter than OR, so the filters
            // are applied again to what the Or terms bring in.
            var allConditions = currentCompanyConditions.Concat(conditionList);

            return GetByConditions(allConditions.ToArray()).Where(i => i.NewId == default(Guid) && i.IsCompanyInstitution).ToList();
        }
    }
}
