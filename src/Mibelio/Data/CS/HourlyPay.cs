/*
 * Holds an hourly wage with optional 13th-month and holiday compensation amounts. Two are equal
 * when all three amounts match.
 */
using System;

namespace Mibelio.Data.CS
{
    public class HourlyPay : IEquatable<HourlyPay>
    {
        public decimal HourlySalary;
        public decimal? Earnings13th;
        public decimal? VacationAndPublicHolidayCompensation;

        public HourlyPay(decimal hourlySalary, decimal? earnings13th, decimal? vacationAndPublicHolidayCompensation)
        {
            HourlySalary = hourlySalary;
            Earnings13th = earnings13th;
            VacationAndPublicHolidayCompensation = vacationAndPublicHolidayCompensation;
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so 25.50m equals 25.5m. A null supplement
        /// differs from 0m, while two nulls match.
        /// </summary>
        public bool Equals(HourlyPay other)
        {
            return (HourlySalary == other.HourlySalary &&
                    Earnings13th == other.Earnings13th && 
                    VacationAndPublicHolidayCompensation == other.VacationAndPublicHolidayCompensation);
        }
    }
}
