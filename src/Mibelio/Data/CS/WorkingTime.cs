/*
 * Holds weekly hours and lessons, and a subclass that adds an activity rate. Which Equals runs
 * depends on the static type. Two WorkingTimeSteady values compared as WorkingTime match even when
 * their activity rates differ.
 */
using System;

namespace Mibelio.Data.CS
{
    public class WorkingTime : IEquatable<WorkingTime>
    {
        public decimal? WeeklyHours;
        public int? WeeklyLessons;

        public WorkingTime(decimal? weeklyHours, int? weeklyLessons)
        {
            WeeklyHours = weeklyHours;
            WeeklyLessons = weeklyLessons;
        }

        public bool Equals(WorkingTime other)
        {
            // Null equals only null; no working time on the other side makes them unequal.
            return (other != null && WeeklyHours == other.WeeklyHours && WeeklyLessons == other.WeeklyLessons);
        }
    }

    public class WorkingTimeSteady : WorkingTime, IEquatable<WorkingTimeSteady>
    {
        public decimal? ActivityRate;

        public WorkingTimeSteady(decimal? weeklyHours, int? weeklyLessons, decimal? activityRate) : base(weeklyHours, weeklyLessons)
        {
            ActivityRate = activityRate;
        }

        /// <summary>
        /// Compares the two inherited fields and ActivityRate. For example, 40 hours at rate 100
        /// against 40 hours at rate 80 is unequal.
        /// </summary>
        public bool Equals(WorkingTimeSteady other)
        {
            return (WeeklyHours == other.WeeklyHours && WeeklyLessons == other.WeeklyLessons && ActivityRate == other.ActivityRate);
        }
    }
}
