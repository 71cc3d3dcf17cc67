/*
 * Bundles a year's salary data: a stored total, the contract date, the incident month, past and
 * present salary parts, statistic figures and manual additions. Equals walks down into PastSalary,
 * PresentSalary and Statistic, and each of these compares its own fields and lists. Two salaries
 * are equal only when the whole tree matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mibelio.Data.CS
{
    public class AnnualSalary : IEquatable<AnnualSalary>
    {
        public decimal AnnualSalaryTotal;
        public DateTime ContractValidAsOf;
        public string IncidentMonth;
        public PastSalary Past;
        public PresentSalary Present;
        public Statistic Statistic;

        /// <summary>
        /// Compared with SalaryKind.Equals through SequenceEqual, so a TimedSalaryKind in this list
        /// matches on kind, amount and code, and its Factor is not looked at.
        /// </summary>
        public IEnumerable<SalaryKind> ManualAdditions;

        /// <summary>
        /// Stores the given objects and list as they are, without copying or checking them.
        /// AnnualSalaryTotal is taken as given here and is not computed from Past or Present.
        /// </summary>
        public AnnualSalary(decimal annualSalaryTotal, DateTime contractValidAsOf, string incidentMonth, PastSalary past, PresentSalary present, Statistic statistic, IEnumerable<SalaryKind> manualAdditions)
        {
            AnnualSalaryTotal = annualSalaryTotal;
            ContractValidAsOf = contractValidAsOf;
            IncidentMonth = incidentMonth;
            Past = past;
            Present = present;
            Statistic = statistic;
            ManualAdditions = manualAdditions;
        }

        public bool Equals(AnnualSalary other)
        {
            // Nested records and lists compare by value; lists must hold equal items in the same
            // order. AnnualSalaryTotal compares as decimal, so 100.0m equals 100m. No salary is unequal.
            return (other != null && IncidentMonth == other.IncidentMonth &&
                    ContractValidAsOf == other.ContractValidAsOf &&
                    (Present?.Equals(other.Present) ?? other.Present == null) &&
                    (Past?.Equals(other.Past) ?? other.Past == null) &&
                    (ManualAdditions != null ? ManualAdditions == other.ManualAdditions || (other.ManualAdditions != null && ManualAdditions.SequenceEqual(other.ManualAdditions)) : other.ManualAdditions == null) &&
                    AnnualSalaryTotal == other.AnnualSalaryTotal &&
                    (Statistic != null ? other.Statistic != null && Statistic.Equals(other.Statistic) : other.Statistic == null));
        }
    }
}
