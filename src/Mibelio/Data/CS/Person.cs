/*
 * Ties one employee together: workplace reference, particulars, payment, work, salary and
 * institution references in four groups. Equals leaves out Id and NewId and compares every nested
 * record by value, with the three reference lists compared in order through InstituteRef.Equals.
 * GetInstitutionRefs regroups the references keyed by InstitutionType, so the single UVG-LAA
 * reference sits beside the three lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Mibelio.Data.CS
{
    public class Person : IEquatable<Person>
    {
        public Guid Id;
        public string WorkplaceIDRef;
        public Particulars Particulars;
        public Payment Payment;
        public Work Work;
        public AnnualSalary Salary;

        /// <summary>
        /// This field and the three lists below use JSON names with hyphens instead of the field
        /// names.
        /// </summary>
        [JsonProperty("UVG-LAA")]
        public InstituteRef UVG_LAA;

        [JsonProperty("UVGZ-LAAC")]
        public IEnumerable<InstituteRef> UVGZ_LAAC;

        [JsonProperty("KTG-AMC")]
        public IEnumerable<InstituteRef> KTG_AMC;

        [JsonProperty("KU-AC")]
        public IEnumerable<InstituteRef> KU_AC;
        public Guid NewId;

        /// <summary>
        /// Each construction draws a new Id. Null reference lists become empty, while a null
        /// uvg_laa stays null.
        /// </summary>
        public Person(string workplaceIdRef, Particulars particulars, Payment payment, Work work, AnnualSalary salary, InstituteRef uvg_laa, IEnumerable<InstituteRef> uvgz_laac, IEnumerable<InstituteRef> ktg_amc, IEnumerable<InstituteRef> ku_ac, Guid newId = default(Guid))
        {
            Id = Guid.NewGuid();
            WorkplaceIDRef = workplaceIdRef;
            Particulars = particulars;
            Payment = payment;
            Work = work;
            Salary = salary;
            UVG_LAA = uvg_laa;
            UVGZ_LAAC = uvgz_laac ?? new List<InstituteRef>();
            KTG_AMC = ktg_amc ?? new List<InstituteRef>();
            KU_AC = ku_ac ?? new List<InstituteRef>();
            NewId = newId;
        }

        public bool Equals(Person other)
        {
            // Id and NewId are left out, so only the person's data decides equality.
            return (WorkplaceIDRef == other.WorkplaceIDRef &&
                    (Particulars?.Equals(other.Particulars) ?? other.Particulars == null) &&
                    (UVG_LAA?.Equals(other.UVG_LAA) ?? other.UVG_LAA == null) &&
                    (Payment?.Equals(other.Payment) ?? other.Payment == null) &&
                    (Salary?.Equals(other.Salary) ?? other.Salary == null) &&
                    (Work?.Equals(other.Work) ?? other.Work == null) &&
                    (UVGZ_LAAC == other.UVGZ_LAAC || UVGZ_LAAC.SequenceEqual(other.UVGZ_LAAC)) &&
                    (KTG_AMC == other.KTG_AMC || KTG_AMC.SequenceEqual(other.KTG_AMC)) &&
                    (KU_AC == other.KU_AC || KU_AC.SequenceEqual(other.KU_AC)));
        }

        /// <summary>
        /// Builds a new dictionary on each call with all four InstitutionType keys. The three list
        /// values are the same objects as the fields, not copies. UVG_LAA is wrapped in a one-item
        /// list, which holds a null item when UVG_LAA is null.
        /// </summary>
        public Dictionary<InstitutionType, IEnumerable<InstituteRef>> GetInstitutionRefs()
        {
            return new Dictionary<InstitutionType, IEnumerable<InstituteRef>>
            {
                {InstitutionType.KTG_AMC, KTG_AMC},
                {InstitutionType.KU_AC, KU_AC},
                {InstitutionType.UVG_LAA, new List<InstituteRef>{UVG_LAA}},
                {InstitutionType.UVGZ_LAAC, UVGZ_LAAC},
                
            };
        }
    }
}
