/*
 * Holds an owner's first and last name. Two owners are equal when both strings match exactly, case
 * included, with null equal only to null.
 */
using System;

namespace Mibelio.Data.CS
{
    public class CompanyOwner : IEquatable<CompanyOwner>
    {
        public string Firstname;
        public string Lastname;
        public CompanyOwner() { }
        public CompanyOwner(string firstName, string lastName)
        {
            Firstname = firstName;
            Lastname = lastName;
        }

        public bool Equals(CompanyOwner other)
        {
            return (Firstname == other.Firstname && Lastname == other.Lastname);
        }
    }
}
