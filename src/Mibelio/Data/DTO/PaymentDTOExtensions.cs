namespace Mibelio.Data.DTO
{
    using Mibelio.Base;
    using Mibelio.Data.CS;
    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.Payment to Kle.Xsd
    /// </summary>
    public static class PaymentDTOExtensions
    {
        /// <summary>
        /// Builds the domain payment from the schema type; the optional address and institution
        /// stay null when absent.
        /// </summary>
        public static Payment FromDTO(this PaymentAddressBaseType self)
        {
            return new Payment(
                self.AccountOwner,
                self.AccountOwnerSpecialAddress?.FromDTO(),
                self.IBAN,
                self.FinancialInstitution?.FromDTO());
        }

        /// <summary>
        /// Converts the payment to DTO.
        /// </summary>
        /// <returns>the corresponding DTO.</returns>
        /// <param name="self">this Payment</param>
        public static PaymentAddressBaseType ToDTO(this Payment self)
        {
            // Inverse of FromDTO; both must map the same four fields.
            return new PaymentAddressBaseType
            {
                AccountOwner = self.AccountOwner,
                AccountOwnerSpecialAddress = self.AccountOwnerSpecialAddress?.ToDTO(),
                IBAN = self.IBAN,
                FinancialInstitution = self.FinancialInstitution?.ToDTO()
            };
        }
    }
}
