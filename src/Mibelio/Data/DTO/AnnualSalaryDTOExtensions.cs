namespace Mibelio.Data.DTO
{
    using System.Linq;

    using Mibelio.Base;
    using Mibelio.Data.CS;

    using Kle.Xsd.V1;

    /// <summary>
    /// Data transfer object mapper from Mibelio.Data.CS.AnnualSalary to Kle.Xsd
    /// </summary>
    public static class AnnualSalaryDTOExtensions
    {
        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static object[] ToDTO(this AnnualSalary self)
        {
            // The order of these entries is the order the items appear in the result array; absent
            // optional parts come out as null here.
            object[] result =
                {
                    self.AnnualSalaryTotal,
                    self.ContractValidAsOf,
                    self.IncidentMonth,
                    self.Past?.ToDTO(),
                    self.Present?.ToDTO(),
                    self.Statistic?.ToDTO()
                };

            // Nulls are dropped, so the array is shorter when parts are missing, and each manual
            // addition is an item of its own. Value-type fields such as the total are boxed and
            // never dropped.
            return result
                .Concat(self.ManualAdditions.Ensure().Select(addition => addition.ToDTO()))
                .Where(item => item != null)
                .ToArray();
        }

        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static MonthSalaryType ToDTO(this PastSalary self)
        {
            // Salaries must not be null; Select throws on a null source.
            return new MonthSalaryType
            {
                PastAnnualTotal = self.PastAnnualTotal,
                Salary = self.Salaries.Select(s => s.ToDTO()).ToArray()
            };
        }

        /// <summary>
        /// Converts to DTO.
        /// </summary>
        /// <returns>The DTO.</returns>
        /// <param name="self">Self.</param>
        public static KindOfSalariesTimedType ToDTO(this PresentSalary self)
        {
            // Details must not be null. HourlyPay is dereferenced by the extension call without a
            // null check.
            return new KindOfSalariesTimedType
            {
                Detail = self.Details.Select(d => d.ToDTO()).ToArray(),
                HourlyPay = self.HourlyPay.ToDTO()
            };
        }
    }
}
