/*
 * Maps company working time and a person's steady working time to the schema's choice types, where
 * the runtime type of Item tells which alternative is meant.
 */
using System.Globalization;

using Mibelio.Base;
using Mibelio.Data.CS;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class WorkingTimeDTOExtensions
    {
        public static CompanyWorkingTimeType ToDTO(this WorkingTime self)
        {
            return new CompanyWorkingTimeType { Item = self.ToItemDTO() };
        }

        public static WorkTypeWorkingTime ToDTO(this WorkingTimeSteady self)
        {
            return new WorkTypeWorkingTime { Item = self.ToItemDTO() };
        }

        private static object ToItemDTO(this WorkingTime self)
        {
            // Both values give a combined element, hours alone give a rounded number, lessons
            // alone give the lesson count as a string, and neither gives null.
            if (self.WeeklyHours.HasValue && self.WeeklyLessons.HasValue)
            {
                return new WeeklyHoursAndLessonsType
                {
                    WeeklyHours = self.WeeklyHours.Value.Round(),
                    WeeklyLessons = self.WeeklyLessons.Value.ToString(CultureInfo.InvariantCulture)
                };
            }

            if (self.WeeklyHours.HasValue && !self.WeeklyLessons.HasValue)
            {
                return self.WeeklyHours.Value.Round();
            }

            if (!self.WeeklyHours.HasValue && self.WeeklyLessons.HasValue)
            {
                // The invariant culture keeps the number format independent of the machine's
                // locale.
                return self.WeeklyLessons.Value.ToString(CultureInfo.InvariantCulture);
            }

            return null;
        }

        /// <summary>
        /// Follows the same rule as the Work conversion: a rate plus hours or lessons gives a
        /// steady element with lessons preferred. Otherwise it returns an EmptyType marker, which
        /// is also the result for a null argument.
        /// </summary>
        private static object ToItemDTO(this WorkingTimeSteady self)
        {
            if (self != null && self.ActivityRate.HasValue)
            {
                if (self.WeeklyHours.HasValue || self.WeeklyLessons.HasValue)
                {
                    return new WorkTypeWorkingTimeSteady
                    {
                        Item = self.WeeklyLessons.HasValue ? self.WeeklyLessons.Value.ToString(CultureInfo.InvariantCulture) : (object)self.WeeklyHours.ToValue().Round(),
                        ActivityRate = self.ActivityRate.Value.Round()
                    };
                }
            }

            return new EmptyType();
        }
    }
}
