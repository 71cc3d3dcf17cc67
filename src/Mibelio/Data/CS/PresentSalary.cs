using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Data.CS
{
    public class PresentSalary : IEquatable<PresentSalary>
    {
        public HourlyPay HourlyPay;
        public IEnumerable<TimedSalaryKind> Details;

        public PresentSalary(HourlyPay hourlyPay, IEnumerable<TimedSalaryKind> details)
        {
            HourlyPay = hourlyPay;
            Details = details;
        }

        public bool Equals(PresentSalary other)
        {
            // Details compare in order; a null other.Details throws if this side has a list.
            return (HourlyPay?.Equals(other.HourlyPay) ?? other.HourlyPay == null) &&
                   (Details != null ? Details == other.Details || Details.SequenceEqual(other.Details) : other.Details == null);
        }
    }
}
