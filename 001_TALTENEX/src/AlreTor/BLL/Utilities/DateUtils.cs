/*
 * Formats dates with Danish day and month names, and parses and builds DateTime values. Day arrays
 * are indexed by DayOfWeek, which counts Sunday as 0; month arrays are indexed by Month minus 1.
 * The ISO 8601 week helpers work from Thursdays, because the week holding a year's first Thursday
 * is its week 1. The time helpers split a clock string and fall back to Time(0, 0, 0) on the base
 * date when that string can't be read.
 */
using System;
using System.Globalization;

namespace AlreTor.BLL.Utilities
{
    public static class DateUtils
    {
        public static string[] DanishDayNames = new string[]{"Søndag","Mandag","Tirsdag","Onsdag","Torsdag","Fredag","Lørdag"};
        public static string[] DanishDayNamesShort = new string[] { "Søn", "Man", "Tir", "Ons", "Tor", "Fre", "Lør" };

        public static string[] DanishMonthNames = new string[]{
            "Januar",
            "Februar",
            "Marts",
            "April",
            "Maj",
            "Juni",
            "Juli",
            "August",
            "September",
            "Oktober",
            "November",
            "December"
        };

        public static string[] ShortenedDanishMonthNames = new string[]
        {
            "Jan",
            "Feb",
            "Mar",
            "Apr",
            "Maj",
            "Jun",
            "Jul",
            "Aug",
            "Sep",
            "Okt",
            "Nov",
            "Dec"
        };

        public static DateTime GetUndefined()
        {
            // Parses to midnight on 1 January of year 1, the same instant as DateTime.MinValue,
            // with Kind Unspecified.
            return ParseISO8601ExtendedDateString("0001-01-01T00:00:00");
        }

        public static DateTime ParseISO8601ExtendedDateString(string str)
        {
            // Only these two exact layouts are accepted, chosen by whether a T is present.
            // Fractional seconds, a zone offset or a date alone throw FormatException.
            if (str.Contains("T"))
            {
                return DateTime.ParseExact(str, "yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            }

            return DateTime.ParseExact(str, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static string MonthNameFullYearDateString(this DateTime dt)
        {
            return $"{DanishMonthNames[dt.Month - 1]} {dt.ToString("yyyy")}";
        }

        public static string ShortDayDateMonthFullYearDateString(DateTime dt)
        {
            return $"{DanishDayNamesShort[(int)dt.DayOfWeek]}, {dt.Day}. {DanishMonthNames[dt.Month - 1]} {dt.ToString("yyyy")}";
        }

        public static string GetDanishDayName(DateTime dt)
        {
            return GetDanishDayName(dt, false);
        }

        public static string GetDanishDayName(DateTime dt, bool shortName)
        {
            if (shortName)
            {
                return DanishDayNamesShort[(int)dt.DayOfWeek];
            }

            return DanishDayNames[(int) dt.DayOfWeek];
        }

        public static string GetDanishMonthName(this DateTime dt)
        {
            return DanishMonthNames[dt.Month - 1];
        }

        public static string GetDisplayDayNumber(DateTime dt)
        {
            return dt.Day.ToString();
        }
        
        public static DateTime FirstDateOfWeekISO8601(int year, int weekOfYear)
        {
            DateTime jan1 = new DateTime(year, 1, 1);
            // Thursday is 4, so a Tuesday start gives +2 and a Sunday start gives +4. A Friday
            // start gives -1, which reaches back to 31 December of the previous year.
            int daysOffset = (int) DayOfWeek.Thursday - (int) jan1.DayOfWeek;

            // Use first Thursday in January to get first week of the year as
            // it will never be in Week 52/53
            DateTime firstThursday = jan1.AddDays(daysOffset);
            var cal = CultureInfo.CurrentCulture.Calendar;
            int firstWeek = cal.GetWeekOfYear(firstThursday, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            var weekNum = weekOfYear;
            // As we're adding days to a date in Week 1,
            // we need to subtract 1 in order to get the right date for week #1
            if (firstWeek == 1)
            {
                weekNum -= 1;
            }

            // Using the first Thursday as starting week ensures that we are starting in the right year
            // then we add number of weeks multiplied with days
            var result = firstThursday.AddDays(weekNum * 7);

            // Subtract 3 days from Thursday to get Monday, which is the first weekday in ISO8601
            return result.AddDays(-3);
        }

        public static int WeeksInYear(int year)
        {
            // With weeks starting Thursday under FirstFullWeek, week 1 begins on the year's first
            // Thursday. That makes the week number of 31 December the count of Thursdays, 52 or
            // 53.
            var ci = new DateTimeFormatInfo();
            ci.CalendarWeekRule = CalendarWeekRule.FirstFullWeek;
            ci.FirstDayOfWeek = DayOfWeek.Thursday;

            const int dys = 31;
            const int mth = 12;
            var cal = ci.Calendar;
            var date = new DateTime(year, mth, dys);
            return cal.GetWeekOfYear(date, ci.CalendarWeekRule, ci.FirstDayOfWeek);
        }

        public static DateTime FromTime(string time, char delimiter = ':')
        {
            try
            {
                // Input such as 08:30 gives 0 seconds. A string without the delimiter throws at
                // timeList[1] and falls back to Time(0, 0, 0) on today.
                string[] timeList = time.Split(delimiter);
                var hours = timeList[0].ToInt();
                var minutes = timeList[1].ToInt();
                var seconds = timeList.Length > 2 ? timeList[2].ToInt() : 0;

                return DateTime.Today.Time(hours, minutes, seconds);
            }
            catch
            {
                return DateTime.Today.Time(0, 0, 0);
            }
        }

        public static DateTime FromDateAndTime(DateTime date, string time, char delimiter = ':')
        {
            try
            {
                // Parses the same way as FromTime, but on the given date.
                string[] timeList = time.Split(delimiter);
                var hours = timeList[0].ToInt();
                var minutes = timeList[1].ToInt();
                var seconds = timeList.Length > 2 ? timeList[2].ToInt() : 0;

                return date.Time(hours, minutes, seconds);
            }
            catch
            {
                return date.Time(0, 0, 0);
            }
        }
    }
}
