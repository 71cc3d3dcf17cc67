/*
 * Holds past monthly salaries with a stored annual total. Two are equal when the months match item
 * by item through Salary.Equals and the totals match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Data.CS
{
    public class PastSalary : IEquatable<PastSalary>
    {
        public IEnumerable<Salary> Salaries;
        /// <summary>
        /// Stored as given; nothing here sums Salaries into it.
        /// </summary>
        public decimal PastAnnualTotal;

        public PastSalary(IEnumerable<Salary> salaries, decimal pastAnnualTotal)
        {
            Salaries = salaries;
            PastAnnualTotal = pastAnnualTotal;
        }

        public bool Equals(PastSalary other)
        {
            // Salaries compare in order; a null other.Salaries is unequal to a list.
            return ((Salaries != null ? Salaries == other.Salaries || (other.Salaries != null && Salaries.SequenceEqual(other.Salaries)) : other.Salaries == null) &&
                    PastAnnualTotal == other.PastAnnualTotal);
        }
    }
}
