/*
 * Maps one past insured salary month, including each of its salary kinds, to the schema type.
 */
using System.Linq;

using Mibelio.Data.CS;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class SalaryDTOExtensions
    {
        public static InsuredSalaryPastType ToDTO(this Salary self)
        {
            return new InsuredSalaryPastType
            {
                HoursPerMonth = self.HoursPerMonth,
                HoursPerMonthSpecified = self.HoursPerMonth != 0,
                KindOfSalaries = self.Details.Select(k => k.ToDTO()).ToArray(),
                Month = self.Month,
                Total = self.Total
            };
        }
    }
}
