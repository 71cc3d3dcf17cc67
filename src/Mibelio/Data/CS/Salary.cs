/*
 * Holds one month's salary: the month label, salary items, a total and hours. Two are equal when
 * all four match, with the items compared in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Data.CS
{
    public class Salary : IEquatable<Salary>
    {
        public string Month;
        public IEnumerable<SalaryKind> Details;
        public decimal Total;
        public decimal HoursPerMonth;

        /// <summary>
        /// The kind argument fills Details and hours fills HoursPerMonth. The total is stored as
        /// given and is not summed from the items.
        /// </summary>
        public Salary(string month, IEnumerable<SalaryKind> kind, decimal total, decimal hours)
        {
            Month = month;
            Details = kind;
            Total = total;
            HoursPerMonth = hours;
        }

        public bool Equals(Salary other)
        {
            // Details compare in order; a null other.Details is unequal to a list.
            return (Month == other.Month &&
                    (Details != null ? Details == other.Details || (other.Details != null && Details.SequenceEqual(other.Details)) : other.Details == null) &&
                    Total == other.Total &&
                    HoursPerMonth == other.HoursPerMonth);
        }
    }
}
