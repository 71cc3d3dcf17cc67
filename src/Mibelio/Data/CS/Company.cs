/*
 * Describes an employer: name, owner, address, payments, delegate and UID, plus two Guids. Equals
 * compares the nested records through their own Equals and the payments in order, so it reaches
 * down to Address and NameAndAddress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Mibelio.Data.CS
{
    public class Company : IEquatable<Company>
    {
        public Guid Id;
        public CompanyName Name;
        public CompanyOwner Owner;
        public Address Address;
        public IEnumerable<Payment> Payments;

        /// <summary>
        /// Serialized as "Delegate". UID_BFS below has no such attribute and keeps its field name
        /// in JSON, unlike CompanyDelegate's "UID-BFS".
        /// </summary>
        [JsonProperty("Delegate")]
        public CompanyDelegate CompanyDelegate;
        public string UID_BFS;
        public Guid NewId;
        /// <summary>
        /// Every construction draws a fresh Id, so Id is unique per instance and plays no part in
        /// Equals. Payments starts empty rather than null.
        /// </summary>
        public Company()
        {
            Id = Guid.NewGuid();
            Payments = new List<Payment>();
        }
        /// <summary>
        /// A null payments list becomes an empty one, and newId defaults to Guid.Empty.
        /// </summary>
        public Company(CompanyName name, CompanyOwner owner, Address address, IEnumerable<Payment> payments, CompanyDelegate companyDelegate, string uid_bfs, IEnumerable<string> complementaryLines, Guid newId = default(Guid))
        {
            Id = Guid.NewGuid();
            Name = name;
            Owner = owner;
            Address = address;
            Payments = payments ?? new List<Payment>();
            CompanyDelegate = companyDelegate;
            UID_BFS = uid_bfs;
            NewId = newId;
        }

        public bool Equals(Company other)
        {
            // Id and NewId are left out, so two companies with different Ids but the same data are
            // equal.
            return (UID_BFS == other.UID_BFS &&
                    (Name?.Equals(other.Name) ?? other.Name == null) &&
                    (Owner?.Equals(other.Owner) ?? other.Owner == null) &&
                    (Address?.Equals(other.Address) ?? other.Address == null) &&
                    (CompanyDelegate?.Equals(other.CompanyDelegate) ?? other.CompanyDelegate == null) &&
                    (Payments != null ? Payments == other.Payments || (other.Payments != null && Payments.SequenceEqual(other.Payments)) : other.Payments == null));
        }
    }
}
