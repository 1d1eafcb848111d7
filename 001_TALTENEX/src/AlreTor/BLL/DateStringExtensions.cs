using System;
using AlreTor.BLL.Utilities;

namespace AlreTor.BLL
{
    public static class DateStringExtensions
    {
        /// <summary>The date of a service date text (see DateUtils.ParseISO8601ExtendedDateString).</summary>
        public static DateTime ParseISO8601ExtendedDateString(this string str) => DateUtils.ParseISO8601ExtendedDateString(str);

        /// <summary>Today at the time of a "HH:mm[:ss]" text (see DateUtils.FromTime).</summary>
        public static DateTime FromTime(this string time, char delimiter = ':') => DateUtils.FromTime(time, delimiter);

        /// <summary>The Danish name of the date's weekday, short ("Man") where shortName is set (see DateUtils).</summary>
        public static string GetDanishDayName(this DateTime dt, bool shortName) => DateUtils.GetDanishDayName(dt, shortName);

        /// <summary>The date's day of month as shown in lists (see DateUtils.GetDisplayDayNumber).</summary>
        public static string GetDisplayDayNumber(this DateTime dt) => DateUtils.GetDisplayDayNumber(dt);
    }
}
