/*
 * Holds a job's entry and withdrawal dates, weekly hours, weekly lessons and activity rate. Two
 * are equal when all five match.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Mibelio.Data.CS
{
    public class Work : IEquatable<Work>
    {
        /// <summary>
        /// Null while no withdrawal date is set; EntryDate below is a plain DateTime and cannot be
        /// null.
        /// </summary>
        public DateTime? WithdrawalDate;
        public decimal? WeeklyHours;
        
        /// <summary>
        /// A string here, while WorkingTime keeps weekly lessons as a nullable int, so "5" and "05"
        /// differ.
        /// </summary>
        public string WeeklyLessons;
        public DateTime EntryDate;
        public decimal? ActivityRate;

        public Work(DateTime? withdrawalDate, decimal? weeklyHours, string weeklyLessons, DateTime entryDate, decimal? activityRate)
        {
            WithdrawalDate = withdrawalDate;
            WeeklyHours = weeklyHours;
            WeeklyLessons = weeklyLessons;
            EntryDate = entryDate;
            ActivityRate = activityRate;
        }

        public bool Equals(Work other)
        {
            // EntryDate compares with DateTime equality, so a time part counts. No work on the other
            // side makes them unequal.
            return (other != null && WithdrawalDate == other.WithdrawalDate && WeeklyHours == other.WeeklyHours && WeeklyLessons == other.WeeklyLessons && EntryDate == other.EntryDate && ActivityRate == other.ActivityRate);
        }
    }
}
