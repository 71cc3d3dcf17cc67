/*
 * Holds the delegate acting for a company, with its own name, address, UID and owner. Equals
 * compares the UID ordinally and each nested record by value, treating two nulls as equal.
 */
using System;
using Newtonsoft.Json;

namespace Mibelio.Data.CS
{
    public class CompanyDelegate : IEquatable<CompanyDelegate>
    {
        public CompanyName Name;
        public Address Address;

        /// <summary>
        /// Serialized under "UID-BFS".
        /// </summary>
        [JsonProperty("UID-BFS")]
        public string UID_BFS;
        public CompanyOwner Owner;

        public CompanyDelegate() { }
        public CompanyDelegate(CompanyName name, Address address, string uid_bfs, CompanyOwner owner)
        {
            Name = name;
            Address = address;
            UID_BFS = uid_bfs;
            Owner = owner;
        }

        public bool Equals(CompanyDelegate other)
        {
            return (UID_BFS == other.UID_BFS &&
                    (Name?.Equals(other.Name) ?? other.Name == null) &&
                    (Address?.Equals(other.Address) ?? other.Address == null) &&
                    (Owner?.Equals(other.Owner) ?? other.Owner == null));
        }
    }
}
