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
    }
}
