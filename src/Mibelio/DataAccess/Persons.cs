/*
 * Stores versions of persons, matched across versions by Particulars.EmployeePartoutNr. The
 * current record has NewId equal to Guid.Empty, and each superseded record points through NewId to
 * its successor, forming a chain. AddOrUpdateRange extends that chain, and NeedsUpdate tells
 * whether a record has a successor. GetMutatedPerson walks the chain to report what changed
 * between a record and the newest version.
 */
using Kle.Xsd.V1;
using InstitutionType = Mibelio.Data.CS.InstitutionType;
using Mibelio.Base.Json;
using Mibelio.Data.CS;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;
using Mibelio.Storage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.DataAccess
{
    public class Persons : Accessor<Person>
    {
        public static string TableName = "Persons";

        public Persons(IStorage storage, Accessors accessors)
            : base(TableName, storage, accessors)
        {
        }

        public Guid GetFirst()
        {
            // The order of GetAll comes from storage; First and Last throw on an empty table.
            return GetAll().First().Id;
        }

        public Guid GetLast()
        {
            return GetAll().Last().Id;
        }

        public Person GetByPartoutNr(int partoutNr)
        {
            // Returns the current version for the number; First throws if none exists.
            return GetByConditions(new Condition("Particulars.EmployeePartoutNr", Operator.Equal, partoutNr), new Condition("NewId", Operator.And, default(Guid))).First();
        }

        public void AddOrUpdateRange(IEnumerable<Person> elements)
        {
            // The snapshot of the current versions is taken once. Persons inserted earlier in the
            // loop are not matched by later elements in the same call.
            var persons = GetAll().Where(p => p.NewId == default(Guid)).ToList();

            foreach (var element in elements)
            {
                // If a current person Equals element, nothing is written. Otherwise element is
                // stored, and a current person with the same EmployeePartoutNr, if any, is chained
                // to it first.
                var personAlreadyPresent = persons
                    .Where(p => p.Equals(element))
                    .FirstOrDefault();

                var replacedPerson = persons
                    .Where(p => p.Particulars.EmployeePartoutNr == element.Particulars.EmployeePartoutNr)
                    .FirstOrDefault();

                if (personAlreadyPresent == null)
                {
                    if (replacedPerson != null)
                    {
                        // A fresh Id keeps element from overwriting the record it replaces and
                        // keeps NewId from pointing at itself. The caller's element object is
                        // changed.
                        if (replacedPerson.Id == element.Id)
                        {
                            element.Id = Guid.NewGuid();
                        }
                        replacedPerson.NewId = element.Id;
                        Upsert(replacedPerson.Id, replacedPerson);
                    }

                    Upsert(element.Id, element);
                }
            }
        }

        public bool NeedsUpdate(Guid personId)
        {
            // Returns true once the record has a successor, whether or not that successor was
            // itself later replaced.
            if (Get(personId).NewId != default(Guid))
            {
                return true;
            }
            return false;
        }

        public MutatedPerson GetMutatedPerson(Guid personId)
        {
            (Guid OldId, Guid NewId) particularsChanged = default(ValueTuple<Guid, Guid>);
            Guid primaryInstitutionChangedNew = default(Guid);
            (Guid OldId, Guid NewId) salaryChanged = default(ValueTuple<Guid, Guid>);

            var old = Get(personId);
            Person newest = old;
            // Each step reads one record. For example, the chain P1 to P2 to P3 ends on P3, and P1
            // is then compared with P3 only, so a change made in P2 and undone in P3 is not
            // reported.
            while (newest.NewId != default(Guid))
            {
                // Get newest to get all very latest change
                newest = Get(newest.NewId);
            }

            // A salary that appears where the start had none is reported in the third value as the
            // newest Id. Any other salary difference is reported as the pair (start, newest).
            // Parts without a change stay (Guid.Empty, Guid.Empty).
            if (old.Salary == null)
            {
                if (newest.Salary != null)
                {
                    primaryInstitutionChangedNew = newest.Id;
                }
            }
            else if (!old.Salary.Equals(newest.Salary))
            {
                salaryChanged = (personId, newest.Id);
            }

            if (!old.Particulars.Equals(newest.Particulars))
            {
                particularsChanged = (personId, newest.Id);
            }

            return new MutatedPerson(particularsChanged, salaryChanged, primaryInstitutionChangedNew); 
        }

        private Dictionary<InstitutionType, IEnumerable<InstituteRef>> GetInsuranceRefByPersonId(Guid personId)
        {
            var person = Get(personId);

            return new Dictionary<InstitutionType, IEnumerable<InstituteRef>>()
            {
                { InstitutionType.KTG_AMC, person.KTG_AMC },
                { InstitutionType.KU_AC, person.KU_AC },
                { InstitutionType.UVG_LAA, new List<InstituteRef>{  person.UVG_LAA } },
                { InstitutionType.UVGZ_LAAC, person.UVGZ_LAAC }
            };
        }
    }
}
