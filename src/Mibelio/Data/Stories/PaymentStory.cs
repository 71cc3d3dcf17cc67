/*
 * Carries payment details for both the company and the person. The person's details also carry the
 * date from which they apply.
 */
using System;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class PaymentStory : SentStory
    {
        public Payment Company;
        public ValidAsOfPayment Person;

        public PaymentStory(Guid storyId, DateTime creation, Payment company, ValidAsOfPayment person)
            : base(storyId, creation, StoryType.Payment)
        {
            this.Company = company;
            this.Person = person;
        }

        public Kle.Xsd.V1.PaymentType ToDTO() => PaymentStoryDTOExtensions.ToDTO(this);
    }

    public class ValidAsOfPayment : Payment, System.IEquatable<ValidAsOfPayment>
    {
        public System.DateTime ValidAsOf;

        public ValidAsOfPayment(string accountOwner, NameAndAddress accountOwnerSpecialAddress, string IBAN, NameAndAddress financialInstitution, System.DateTime validAsOf)
            : base(accountOwner, accountOwnerSpecialAddress, IBAN, financialInstitution)
        {
            this.ValidAsOf = validAsOf;
        }
        /// <summary>
        /// Compares field by field. AccountOwnerSpecialAddress is compared null-safely, and two
        /// nulls count as equal. Owner and IBAN use string equality, and ValidAsOf must match
        /// exactly. Neither other nor this.FinancialInstitution may be null, because both are
        /// dereferenced directly.
        /// </summary>
        public bool Equals(ValidAsOfPayment other) =>
            (this.AccountOwnerSpecialAddress != null
                ? this.AccountOwnerSpecialAddress.Equals(other.AccountOwnerSpecialAddress)
                : other.AccountOwnerSpecialAddress == null
                    ? true
                    : false)
            && this.AccountOwner == other.AccountOwner
            && this.IBAN == other.IBAN
            && this.FinancialInstitution.Equals(other.FinancialInstitution)
            && this.ValidAsOf == other.ValidAsOf;
    }
}
