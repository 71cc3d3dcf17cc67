/*
 * Holds the current pay: an optional hourly rate and timed salary items. Two are equal when both
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Data.CS
{
    public class PresentSalary : IEquatable<PresentSalary>
    {
        public HourlyPay HourlyPay;
        /// <summary>
        /// Compared through TimedSalaryKind.Equals, so unlike the SalaryKind lists elsewhere, a
        /// differing Factor makes two lists unequal.
        /// </summary>
        public IEnumerable<TimedSalaryKind> Details;

        public PresentSalary(HourlyPay hourlyPay, IEnumerable<TimedSalaryKind> details)
        {
            HourlyPay = hourlyPay;
            Details = details;
        }

        public bool Equals(PresentSalary other)
        {
            // Details compare in order; a null other.Details is unequal to a list.
            return (HourlyPay?.Equals(other.HourlyPay) ?? other.HourlyPay == null) &&
                   (Details != null ? Details == other.Details || (other.Details != null && Details.SequenceEqual(other.Details)) : other.Details == null);
        }
    }
}
