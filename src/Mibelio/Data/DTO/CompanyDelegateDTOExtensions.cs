namespace Mibelio.Data.DTO
{
    using Mibelio.Data.CS;

    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.CompanyDelegate to Kle.Xsd
    /// </summary>
    public static class CompanyDelegateDTOExtensions
    {
        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static Kle.Xsd.V1.DelegateType ToDTO(this CompanyDelegate self)
        {
            // Every part of the delegate except the UID is optional here and stays null when
            // absent, so the element is omitted.
            return new Kle.Xsd.V1.DelegateType
            {
                Address = self.Address?.ToDTO(),
                Name = self.Name?.ToDTO(),
                UIDBFS = self.UID_BFS,
                Owner = self.Owner?.ToDTO()
            };
        }
    }
}
