namespace Mibelio.Data.DTO
{
    using Mibelio.Base;
    using Mibelio.Data.CS;

    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.CivilStatus to Kle.Xsd
    /// </summary>
    public static class CivilStatusDTOExtensions
    {
        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static CivilStatusAndDateType ToDTO(this CivilStatus self)
        {
            // The Specified flag tells the serializer whether ValidAsOf is written; when it is
            // false the value from ToValue is ignored.
            return new CivilStatusAndDateType
            {
                Status = self.Status,
                ValidAsOf = self.ValidAsOf.ToValue(),
                ValidAsOfSpecified = self.ValidAsOf.HasValue
            };
        }
    }
}
