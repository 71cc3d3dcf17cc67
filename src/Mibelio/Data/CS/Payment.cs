/*
 * Describes a bank payment route: account owner, an optional special owner address, IBAN and bank.
 * Equals compares the strings exactly and the two NameAndAddress parts by value, with null equal
 * only to null.
 */
using Newtonsoft.Json;
using System;

namespace Mibelio.Data.CS
{
    public class Payment : IEquatable<Payment>
    {
        public string AccountOwner;
        public NameAndAddress AccountOwnerSpecialAddress;
        /// <summary>
        /// Compared as an exact string, so the same IBAN written with and without spaces counts as
        /// different.
        /// </summary>
        public string IBAN;
        public NameAndAddress FinancialInstitution;

        public Payment(string accountOwner, NameAndAddress accountOwnerSpecialAddress, string IBAN, NameAndAddress financialInstitution)
        {
            AccountOwner = accountOwner;
            AccountOwnerSpecialAddress = accountOwnerSpecialAddress;
            this.IBAN = IBAN;
            FinancialInstitution = financialInstitution;
        }

        public bool Equals(Payment other)
        {
            return (AccountOwner == other.AccountOwner &&
                    (AccountOwnerSpecialAddress?.Equals(other.AccountOwnerSpecialAddress) ?? other.AccountOwnerSpecialAddress == null) &&
                    IBAN == other.IBAN &&
                    (FinancialInstitution?.Equals(other.FinancialInstitution) ?? other.FinancialInstitution == null));
        }
    }
}
