/*
 * Maps a payment story to its DTO with an optional company payment address and an optional person
 * payment address; either one stays null when the story lacks it.
 */
using Kle.Xsd.V1;
using Mibelio.Data.Stories;

namespace Mibelio.Data.DTO
{
    public static class PaymentStoryDTOExtensions
    {
        public static PaymentType ToDTO(this PaymentStory self)
        {
            return new PaymentType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                Company = self.Company?.ToDTO(),
                Person = self.Person?.ToDTO()
            };
        }

        private static PaymentAddressType ToDTO(this ValidAsOfPayment self)
        {
            // The extension class is named explicitly so this call reaches the general payment
            // mapper and is not bound to this same-named overload. Its four account fields are
            // then copied, and ValidAsOf is added.
            var dto = PaymentDTOExtensions.ToDTO(self);

            return new PaymentAddressType
            {
                AccountOwner = dto.AccountOwner,
                AccountOwnerSpecialAddress = dto.AccountOwnerSpecialAddress,
                FinancialInstitution = dto.FinancialInstitution,
                IBAN = dto.IBAN,
                ValidAsOf = self.ValidAsOf
            };
        }
    }
}
