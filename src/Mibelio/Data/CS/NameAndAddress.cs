using System;

namespace Mibelio.Data.CS
{
    public class NameAndAddress : IEquatable<NameAndAddress>
    {
        public string Name;
        public Address Address;

        public NameAndAddress(string name, Address address)
        {
            Name = name;
            Address = address;
        }

        public bool Equals(NameAndAddress other)
        {
            // Name compares case-sensitively; Address compares by value with null equal only to
            // null.
            return (Name == other.Name &&
                    (Address?.Equals(other.Address) ?? other.Address == null));
        }
    }
}
