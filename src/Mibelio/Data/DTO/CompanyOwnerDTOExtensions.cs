namespace Mibelio.Data.DTO
{
    using Mibelio.Data.CS;
    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.CompanyOwner to Kle.Xsd
    /// </summary>
    public static class CompanyOwnerDTOExtensions
    {
        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static CompanyOwnerType ToDTO(this CompanyOwner self)
        {
            // Only first and last name are carried over; null values are passed through unchanged.
            return new CompanyOwnerType
            {
                Firstname = self.Firstname,
                Lastname = self.Lastname
            };
        }
    }
}
