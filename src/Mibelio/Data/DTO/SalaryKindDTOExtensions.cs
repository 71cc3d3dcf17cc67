/*
 * Maps plain and timed salary kinds to their schema types. Both copy amount, kind and statistic
 * code, and the timed one adds an optional factor.
 */
using Mibelio.Base;
using Mibelio.Data.CS;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class SalaryKindDTOExtensions
    {
        public static KindOfSalaryType ToDTO(this SalaryKind self)
        {
            return new KindOfSalaryType
            {
                Amount = self.Amount,
                KindOfSalary = self.KindOfSalary,
                StatisticCode = self.StatisticCode
            };
        }

        public static KindOfSalaryTimedType ToDTO(this TimedSalaryKind self)
        {
            return new KindOfSalaryTimedType
            {
                Amount = self.Amount,
                KindOfSalary = self.KindOfSalary,
                StatisticCode = self.StatisticCode,

                Factor = self.Factor.ToValue(),
                FactorSpecified = self.Factor.HasValue
            };
        }
    }
}
