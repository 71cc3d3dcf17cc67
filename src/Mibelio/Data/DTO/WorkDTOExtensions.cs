/*
 * Maps a person's employment data to the schema work type: entry date, optional withdrawal date
 * and a working-time choice.
 */
using System;

using Mibelio.Data.CS;
using Mibelio.Base;

using Kle.Xsd.V1;

namespace Mibelio.Data.DTO
{
    public static class WorkDTOExtensions
    {
        public static WorkType ToDTO(this Work self)
        {
            return new WorkType
            {
                WorkingTime = new WorkTypeWorkingTime { Item = self.ToItemDTO() },

                EntryDate = self.EntryDate,

                WithdrawalDate = self.WithdrawalDate.ToValue(),
                WithdrawalDateSpecified = self.WithdrawalDate.HasValue
            };
        }

        private static Object ToItemDTO(this Work self)
        {
            // A steady working time is produced only when an activity rate and either weekly hours
            // or weekly lessons are present; otherwise an EmptyType marker is used. Lessons win
            // over hours when both are given, and hours and rate are rounded.
            if (self.ActivityRate.HasValue)
            {
                if (self.WeeklyHours.HasValue || !String.IsNullOrWhiteSpace(self.WeeklyLessons))
                {
                    return new WorkTypeWorkingTimeSteady
                    {
                        Item = !String.IsNullOrWhiteSpace(self.WeeklyLessons) ? self.WeeklyLessons : (Object)self.WeeklyHours.ToValue().Round(),
                        ActivityRate = self.ActivityRate.ToValue().Round()
                    };
                }
            }

            return new EmptyType();
        }
    }
}
