/*
 * One salary item: a kind label, an amount and a statistic code, with the code written to JSON as
 * its enum name.
 */
using Kle.Xsd.V1;
using Newtonsoft.Json;
using System;

namespace Mibelio.Data.CS
{
    public class SalaryKind : IEquatable<SalaryKind>
    {
        public string KindOfSalary;
        public decimal Amount;
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SalaryBaseCodeType StatisticCode;

        public SalaryKind(string kindOfSalary, decimal amount, SalaryBaseCodeType statisticCode)
        {
            KindOfSalary = kindOfSalary;
            Amount = amount;
            StatisticCode = statisticCode;
        }

        /// <summary>
        /// Compares only these three fields. A TimedSalaryKind passed in is matched on them alone,
        /// so its Factor does not count.
        /// </summary>
        public bool Equals(SalaryKind other)
        {
            return (KindOfSalary == other.KindOfSalary && Amount == other.Amount && StatisticCode == other.StatisticCode);
        }
    }
}
