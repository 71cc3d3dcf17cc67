namespace Mibelio.Data.DTO
{
    using System.Linq;

    using Mibelio.Data.CS;

    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.CompanyName to Kle.Xsd
    /// </summary>
    public static class CompanyNameDTOExtensions
    {
        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static CompanyNameType ToDTO(this CompanyName self)
        {
            // A null list of complementary lines gives a null array, which leaves the element out
            // rather than writing an empty one.
            return new CompanyNameType
            {
                ComplementaryLine = self.ComplementaryLines?.ToArray(),
                HRRCName = self.HRRCName
            };
        }
    }
}
