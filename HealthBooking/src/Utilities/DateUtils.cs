using System;
using System.Globalization;

namespace HealthBooking.Utilities
{
    /// <summary>
    /// Date texts of the screens, and the date range of a search.
    /// </summary>
    public static class DateUtils
    {
        /// <summary>
        /// The calendar joins its dates with '-', so this format holds none.
        /// </summary>
        public const string SimpleFormat = "dd/MM/yyyy";

        public static string FormatDateTimeDayMonth(this DateTime date)
        {
            return date.ToString("dd MMM");
        }

        public static string FormatDateTimeHourMinutes(this DateTime date)
        {
            return date.ToString("HH:mm");
        }

        public static string FormatWeekDay(this DateTime date)
        {
            return date.ToString("dddd");
        }

        public static string FormatDateTimeMonthYear(this DateTime date)
        {
            return date.ToString("MMM yyyy");
        }

        public static string FormatDateTimeHour(DateTime date)
        {
            return date.ToString("HH'h'");
        }

        public static string FormatDateTimeComplete(DateTime date)
        {
            return date.ToString("dd/MM/yyyy HH:mm");
        }

        public static string FormatDateTimeSimple(DateTime date)
        {
            return date.ToString(SimpleFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Age in whole years today.
        /// </summary>
        public static string GetAgeFromDateTime(DateTime birthday)
        {
            var age = DateTime.Today.Year - birthday.Year;
            if (birthday.Date > DateTime.Today.AddYears(-age))
                age--;
            return age.ToString();
        }

        /// <summary>
        /// The stored form of a date: its ticks.
        /// </summary>
        public static long ConvertToTimestamp(DateTime date)
        {
            return date.Ticks;
        }

        /// <summary>
        /// Reads the calendar's selection, one date or two joined by '-', into the first day's start
        /// and the last day's end. No date gives the next 30 days from now.
        /// </summary>
        public static void GetStartAndEndDates(string dateString, out DateTime start, out DateTime end)
        {
            start = DateTime.Now;
            end = start.AddDays(30);
            if (string.IsNullOrEmpty(dateString))
                return;

            var parts = dateString.Split('-');
            var first = DateTime.ParseExact(parts[0], SimpleFormat, CultureInfo.InvariantCulture);
            var last = DateTime.ParseExact(parts[parts.Length - 1], SimpleFormat, CultureInfo.InvariantCulture);

            start = first;
            end = last.AddDays(1).AddTicks(-1);
        }
    }
}
