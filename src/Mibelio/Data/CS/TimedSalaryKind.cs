/*
 * Extends a salary item with an optional factor.
 */
using Kle.Xsd.V1;
using System;

namespace Mibelio.Data.CS
{
    public class TimedSalaryKind : SalaryKind, IEquatable<TimedSalaryKind>
    {

        public decimal? Factor;

        public TimedSalaryKind(string kindOfSalary, decimal amount, SalaryBaseCodeType statisticCode, decimal? factor) : base(kindOfSalary, amount, statisticCode)
        {
            Factor = factor;
        }

        /// <summary>
        /// Used when both sides are typed TimedSalaryKind. Through a SalaryKind reference the base
        /// Equals runs instead and Factor is ignored.
        /// </summary>
        public bool Equals(TimedSalaryKind other)
        {
            return (KindOfSalary == other.KindOfSalary && Amount == other.Amount && StatisticCode == other.StatisticCode && Factor == other.Factor);
        }
    }
}
