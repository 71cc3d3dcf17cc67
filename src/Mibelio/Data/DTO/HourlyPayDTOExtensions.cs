namespace Mibelio.Data.DTO
{
    using Mibelio.Base;
    using Mibelio.Data.CS;

    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.HourlyPay to Kle.Xsd
    /// </summary>
    public static class HourlyPayDTOExtensions
    {
        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static HourlyPayType ToDTO(this HourlyPay self)
        {
            // Each optional amount has a matching Specified flag; when HasValue is false the
            // amount is not written.
            return new HourlyPayType
            {
                Earnings13th = self.Earnings13th.ToValue(),
                Earnings13thSpecified = self.Earnings13th.HasValue,
                HourlySalary = self.HourlySalary,
                VacationAndPublicHolidayCompensation = self.VacationAndPublicHolidayCompensation.ToValue(),
                VacationAndPublicHolidayCompensationSpecified = self.VacationAndPublicHolidayCompensation.HasValue
            };
        }
    }
}
