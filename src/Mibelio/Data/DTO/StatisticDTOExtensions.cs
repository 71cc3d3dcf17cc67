/*
 * Maps the optional salary base amounts of a statistic to the schema type, with one value and one
 * Specified flag per amount.
 */
using Mibelio.Base;
using Mibelio.Data.CS;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class StatisticDTOExtensions
    {
        public static SalaryBasesType ToDTO(this Statistic self)
        {
            return new SalaryBasesType
            {
                BasicWages = self.BasicWages.ToValue(),
                BasicWagesSpecified = self.BasicWages.HasValue,

                FamilyIncomeSupplement = self.FamilyIncomeSupplement.ToValue(),
                FamilyIncomeSupplementSpecified = self.FamilyIncomeSupplement.HasValue,

                OtherSupplements = self.OtherSupplements.ToValue(),
                OtherSupplementsSpecified = self.OtherSupplements.HasValue,

                Gratuity = self.Gratuity.ToValue(),
                GratuitySpecified = self.Gratuity.HasValue,

                VacationAndPublicHolidayCompensation = self.VacationAndPublicHolidayCompensation.ToValue(),
                VacationAndPublicHolidayCompensationSpecified = self.VacationAndPublicHolidayCompensation.HasValue,
            };
        }
    }
}
