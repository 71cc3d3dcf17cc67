/*
 * Flattens a Company plus its workplaces into one serializable description, copying the company's
 * fields by reference.
 */
using Newtonsoft.Json;
using Mibelio.Data.CS;
using System.Collections.Generic;

namespace Mibelio.Views.Lanralin
{
    public class CompanyDescription
    {
        public IEnumerable<Workplace> Workplaces;
        public CompanyName Name;
        public CompanyOwner Owner;
        public Address Address;
        public IEnumerable<Payment> Payments;

        /// <summary>
        /// JsonProperty renames the serialized keys to Delegate and UID-BFS, which differ from the
        /// field names.
        /// </summary>
        [JsonProperty("Delegate")]
        public CompanyDelegate CompanyDelegate;

        [JsonProperty("UID-BFS")]
        public string UID_BFS;

        public CompanyDescription(
                IEnumerable<Workplace> workplaces,
                Company company
            )
        {
            Workplaces = workplaces;
            // A null company throws NullReferenceException here, while a null workplaces is stored
            // as is.
            Name = company.Name;
            Owner = company.Owner;
            Address = company.Address;
            Payments = company.Payments;
            CompanyDelegate = company.CompanyDelegate;
            UID_BFS = company.UID_BFS;
        }
    }
}
