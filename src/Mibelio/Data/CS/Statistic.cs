/*
 * Holds five optional statistic amounts for a salary, such as basic wages and gratuity. Two are
 * equal when each pair of amounts matches.
 */
using System;

namespace Mibelio.Data.CS
{
    public class Statistic : IEquatable<Statistic>
    {
        public decimal? BasicWages;
        public decimal? FamilyIncomeSupplement;
        public decimal? VacationAndPublicHolidayCompensation;
        public decimal? OtherSupplements;
        public decimal? Gratuity;

        public Statistic(decimal? basicWages, decimal? familyIncomeSupplement, decimal? vacationAndPublicHolidayCompensation, decimal? otherSupplements, decimal? gratuity)
        {
            BasicWages = basicWages;
            FamilyIncomeSupplement = familyIncomeSupplement;
            VacationAndPublicHolidayCompensation = vacationAndPublicHolidayCompensation;
            OtherSupplements = otherSupplements;
            Gratuity = gratuity;
        }

        /// <summary>
        /// Nullable decimals compare by value when both are set and are equal when both are null,
        /// so null and 0m differ while 1.0m and 1m match. A record with all five amounts null
        /// equals only another all-null record.
        /// </summary>
        public bool Equals(Statistic other)
        {
            return (BasicWages == other.BasicWages &&
                    FamilyIncomeSupplement == other.FamilyIncomeSupplement &&
                    VacationAndPublicHolidayCompensation == other.VacationAndPublicHolidayCompensation &&
                    OtherSupplements == other.OtherSupplements &&
                    Gratuity == other.Gratuity);
        }
    }
}
