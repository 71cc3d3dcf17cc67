/*
 * Describes a company for JSON exchange: its name, owner, address, workplaces, staff, payments,
 * delegate and federal register identifier. The JSON constructor replaces any null part with an
 * empty object or an empty array, so right after construction only UID_BFS can be null.
 */
using Newtonsoft.Json;
using Mibelio.Data.CS;

namespace Mibelio.Domains.Salaires
{
    public class CompanyDescription
    {
        [JsonConstructor]
        public CompanyDescription(
            CompanyName name,
            CompanyOwner owner,
            Address address,
            Workplace[] workplace,
            Staff[] staff,
            Payment[] payments,
            CompanyDelegate companyDelegate,
            string uID_BFS)
        {
            Name = name ?? new CompanyName();
            Owner = owner ?? new CompanyOwner();
            Address = address ?? new Address();
            Workplace = workplace ?? new Workplace[0];
            Staff = staff ?? new Staff[0];
            Payments = payments ?? new Payment[0];
            CompanyDelegate = companyDelegate ?? new CompanyDelegate();
            UID_BFS = uID_BFS;
        }

        public CompanyName Name { get; set; }

        /** Owner of the company */
        public CompanyOwner Owner { get; set; }

        /** Address */
        public Address Address { get; set; }

        public Workplace[] Workplace { get; set; }

        public Staff[] Staff { get; set; }

        public Payment[] Payments { get; set; }

        /// <summary>
        /// The JSON names differ from the C# names here: this property maps to Delegate, and
        /// UID_BFS maps to UID-BFS.
        /// </summary>
        [JsonProperty("Delegate")]
        public CompanyDelegate CompanyDelegate { get; set; }

        /** Federal register of companies */
        [JsonProperty("UID-BFS")]
        public string UID_BFS { get; set; }
    }
}
