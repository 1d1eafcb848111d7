/*
 * Extension methods that convert, parse, round and format DateTime values, mostly into Danish
 * display text. Conversions to and from Unix-epoch milliseconds sit next to an ISO-style parser
 * that falls back to tick 0 (0001-01-01 00:00:00), which ToUndefined and IsUndefined treat as the
 * "undefined" date. The fuzzy-time methods pick a phrase from a bound-sorted table. The Danish
 * name helpers index arrays in DateTimeInfo. The many verbose formatting overloads only fill in
 * defaults and forward to a few base overloads. Format composes a string from a DateTimeComponent
 * flag combination, and TestFormat logs sample outputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.BLL
{
    public static class DateTimeExtensions
    {
        /// <summary>The DateTime whose Ticks are the given value.</summary>
        public static DateTime ToDateTime(this long ticks) => new DateTime(ticks);

        #region Time
        /// <summary>
        /// Ignores d and reads the clock: it gives the milliseconds from 1970-01-01 00:00 UTC to
        /// UtcNow. The cast truncates any fractional millisecond.
        /// </summary>
        public static long CurrentTimeMillis(this DateTime d)
        {
            var start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)(DateTime.UtcNow - start).TotalMilliseconds;
        }
        /// <summary>
        /// The argument is added as milliseconds to 1970-01-01, whose Kind is Unspecified, so the
        /// result is not shifted to local time. For example, 3600000 gives 01:00 on that day.
        /// </summary>
        public static DateTime FromJavaMillis(this long microSec)
        {
            var sec = microSec;
            var origin = new DateTime(1970, 01, 01); // Unix start time = 0
            var targetDateTime = TimeSpan.FromMilliseconds(sec);
            return origin.Add(targetDateTime);
        }

        /// <summary>
        /// d is converted to UTC first, and ToUniversalTime treats an Unspecified Kind as local. A
        /// time before 1970 gives a negative count.
        /// </summary>
        public static long ToJavaMillis(this DateTime d)
        {
            var start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return (long)(d.ToUniversalTime() - start).TotalMilliseconds;
        }
        /// <summary>
        /// Subtraction ignores Kind. In the Local branch the result counts from local-clock
        /// midnight of 1970-01-01 to d's local clock reading. Utc and Unspecified both take the UTC
        /// branch, matching the one-argument overload.
        /// </summary>
        public static long ToJavaMillis(this DateTime d, DateTimeKind dtKind)
        {
            var start = new DateTime(1970, 1, 1, 0, 0, 0, dtKind);
            if (dtKind == DateTimeKind.Local)
                return (long)(d.ToLocalTime() - start).TotalMilliseconds;
            else
                return (long)(d.ToUniversalTime() - start).TotalMilliseconds;
        }
        /// <summary>
        /// TimeSpan.Days keeps only whole days and truncates toward zero. A gap of 1.9 days gives
        /// 1, and -1.5 days gives -1. A dt earlier than d is negative.
        /// </summary>
        public static int DaysUntil(this DateTime d, DateTime dt)
        {
            var timespan = dt - d;
            return timespan.Days;
        }
        /// <summary>
        /// Same difference as DaysUntil, but with the fraction kept, so 36 hours gives 1.5.
        /// </summary>
        public static double TotalDaysUntil(this DateTime d, DateTime dt)
        {
            var timespan = dt - d;
            return timespan.TotalDays;
        }

        /// <summary>
        /// Converts a DateTime to an ISO8601 extended format string.<br />
        /// If 'T' is false, date and time are separated by a space instead.
        /// </summary>
        /// <param name="T">if set to <c>true</c> [t].</param>
        /// <returns></returns>
        public static string ToISO8601ExtendedDateString(this DateTime d, bool T = true)
        {
            // The separators are quoted so the culture's date and time separators cannot replace
            // '-' and ':'. No fractional seconds or offset are written, and HH gives a 24-hour
            // clock.
            return T ? d.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") : d.ToString("yyyy'-'MM'-'dd HH':'mm':'ss");
        }
        /// <summary>
        /// d is ignored. The 'T' decides which pair of patterns is tried. In each pair the
        /// year-first form is tried before the day-first form.
        /// </summary>
        public static DateTime FromISO8601ExtendedDateString(this DateTime d, string dateString)
        {
            // A failed TryParseExact leaves result at its default, so any unparseable string
            // returns tick 0, the same value IsUndefined checks for.
            DateTime result = new DateTime();
            try
            {
                // A null dateString throws here; the empty catch swallows it and the default
                // result is returned.
                if (dateString.Contains("T"))
                {
                    // For example, "2021-03-05T14:30:00" matches here, while "05-03-2021T14:30:00"
                    // falls through to the day-first pattern. AllowInnerWhite lets extra interior
                    // white space through.
                    if (DateTime.TryParseExact(dateString, @"yyyy-MM-dd'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowInnerWhite, out result))
                        return result;
                    else if (DateTime.TryParseExact(dateString, @"dd-MM-yyyy'T'HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowInnerWhite, out result))
                        return result;
                    else
                        return result;
                }
                else
                {
                    // Same two patterns as above, but with a space instead of 'T'.
                    if (DateTime.TryParseExact(dateString, @"yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowInnerWhite, out result))
                        return result;
                    else if (DateTime.TryParseExact(dateString, @"dd-MM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AllowInnerWhite, out result))
                        return result;
                    else
                        return result;
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
        #endregion

        #region Misc
        /// <summary>
        /// Returns DateTime from a date string in some known format, fexample: MMddyyyy, dd.MM.yyyy.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="dateString"></param>
        /// <returns></returns>
        public static DateTime FromDateString(this DateTime d, string dateString)
        {
            // DateTime.Parse uses the current culture, so the same string can parse differently on
            // other cultures. A null or unparseable string throws, which moves on to the next
            // attempt.
            try
            {
                return DateTime.Parse(dateString);
            }
            catch (Exception)
            { }

            try
            {
                // Second attempt, reached only when Parse threw.
                return dateString.ToDateTimeFromISO8601ExtendedDateString();
            }
            catch (Exception)
            { }
            // When both attempts throw, the result is the undefined date (tick 0).
            return new DateTime().ToUndefined();
        }
        /// <summary>
        /// Parsing "0001-01-01T00:00:00" with the year-first pattern gives tick 0, the same value
        /// as new DateTime(). d is ignored.
        /// </summary>
        public static DateTime ToUndefined(this DateTime d)
        {
            return new DateTime().FromISO8601ExtendedDateString("0001-01-01T00:00:00");
        }
        public static bool IsUndefined(this DateTime d)
        {
            // The comparison is on Ticks alone, so Kind does not matter. A failed
            // FromISO8601ExtendedDateString result also counts as undefined.
            return d.Ticks == (new DateTime().ToUndefined()).Ticks;
        }
        #endregion

        #region Relative date strings
        [Obsolete]
        public static string ToRelativeFuzzyTime_Deprecated(this DateTime dt, bool dk = false, string prefix = "")
        {
            // A positive span means dt is in the past. Both this span and totalMinutes are read
            // inside the lambdas below.
            var span = DateTime.Now.Subtract(dt);
            var totalMinutes = span.TotalMinutes;
            string postfix = dk ? " siden" : " ago";
            // A future dt gives negative minutes. The absolute value is used for the lookup, and
            // the wording switches to "from now".
            if (totalMinutes < 0)
            {
                totalMinutes = Math.Abs(totalMinutes);
                postfix = dk ? " fra nu af" : " from now";
            }

            // Keys are exclusive upper bounds in minutes, and SortedList enumerates them in
            // ascending order. The first key greater than totalMinutes picks the phrase, and only
            // that lambda runs. The span-based lambdas take Math.Abs because span stays negative
            // for future times. For example, 200 minutes passes 0.75, 1.5, 45 and 90 and stops at
            // 1440, giving "about 3 hours" (3.33 rounded).
            var values = new SortedList<double, Func<string>>
            {
                { .75, () => dk ? "mindre end et minut" : "less than a minute" },                   // < 0.75 minutes
                { 1.5, () => dk ? "ca. et minut" : "about a minute" },                              // >= 0.75 < 1.5 minutes 
                { 45, () => $"{Math.Round(totalMinutes)} {(dk ? "minutter" : "minutes")}" },        // >= 1.5 < 45 minutes
                { 90, () => dk ? "ca. en time" : "about an hour" },                                 // >= 45 minutes < 90 mins (1.5 hours)
                { 1440, () => $"{(dk ? "ca." : "about")} {Math.Round(Math.Abs(span.TotalHours))} {(dk ? "timer" : "hours")}" }, // >= 1.5 hours < 1 day (24 hours)
                { 2880, () => dk ? "en dag" : "a day" },                                            // >= 1 day < 2 days (48 hours)
                { 43200, () => $"{Math.Floor(Math.Abs(span.TotalDays))} {(dk ? "dage" : "days")}" },// >= 2 < 30 days (1 month = 30 days)
                { 86400, () => dk ? "ca. en måned" : "about a month" },                             // >= 30d < 60 

                { 525600, () => $"{Math.Floor(Math.Abs(span.TotalDays/30))} {(dk ? "måneder" : "months")}" },     // less than an year
                { 1051200, () => dk ? "ca. et år" : "about a year" },                               // about an year
                { double.MaxValue, () => $"{Math.Floor(Math.Abs(span.TotalDays/365))} {(dk ? "år" : "years")}" }  // other cases in years
            };


            // A prefix with visible characters is put in front, separated by one space.
            if (prefix.HasVisibleCharacters())
                return $"{prefix} {values.First(n => totalMinutes < n.Key).Value() + postfix}";
            else
                return values.First(n => totalMinutes < n.Key).Value() + postfix;
        }

        /// <summary>
        /// Same lookup as the deprecated version, but the sign is not handled. A future dt has
        /// negative totalMinutes, which is below 0.75, so any future time gets the first phrase
        /// with the past-tense postfix.
        /// </summary>
        public static string ToRelativeFuzzyTime(this DateTime dt, bool dk = false, string prefix = "")
        {
            var span = DateTime.Now.Subtract(dt);
            var totalMinutes = span.TotalMinutes;
            string postfix = dk ? " siden" : " ago";

            // Worked cases: 50 days is 72000 minutes, which falls under 86400 and gives "about a
            // month". 100 days is 144000 minutes, which falls under 525600 and gives floor(100/30)
            // = 3 months. 800 days falls to the last entry and gives floor(800/365) = 2 years.
            var values = new SortedList<double, Func<string>>
            {
                { .75, () => dk ? "under et min." : "less than a minute" },                   // < 0.75 minutes
                { 1.5, () => dk ? "ca. et min." : "about a min." },                              // >= 0.75 < 1.5 minutes 
                { 45, () => $"{Math.Round(totalMinutes)} {(dk ? "min." : "min.")}" },        // >= 1.5 < 45 minutes
                { 90, () => dk ? "ca. en time" : "about an hour" },                                 // >= 45 minutes < 90 mins (1.5 hours)
                { 1440, () => $"{(dk ? "ca." : "about")} {Math.Round(Math.Abs(span.TotalHours))} {(dk ? "timer" : "hours")}" }, // >= 1.5 hours < 1 day (24 hours)
                { 2880, () => dk ? "en dag" : "a day" },                                            // >= 1 day < 2 days (48 hours)
                { 43200, () => $"{Math.Floor(Math.Abs(span.TotalDays))} {(dk ? "dage" : "days")}" },// >= 2 < 30 days (1 month = 30 days)
                { 86400, () => dk ? "ca. en måned" : "about a month" },                             // >= 30d < 60 

                { 525600, () => $"{Math.Floor(Math.Abs(span.TotalDays/30))} {(dk ? "måneder" : "months")}" },     // less than an year
                { 1051200, () => dk ? "ca. et år" : "about a year" },                               // about an year
                { double.MaxValue, () => $"{Math.Floor(Math.Abs(span.TotalDays/365))} {(dk ? "år" : "years")}" }  // other cases in years
            };

            // Same prefix joining as in the deprecated variant.
            if (prefix.HasVisibleCharacters())
                return $"{prefix} {values.First(n => totalMinutes < n.Key).Value() + postfix}";
            else
                return values.First(n => totalMinutes < n.Key).Value() + postfix;
        }
        #endregion







        #region Transforming
        /// <summary>
        /// Returns next midnight, thus resetting hour, minute, second
        /// </summary>
        /// <returns></returns>
        public static DateTime NextMidnight(this DateTime d)
        {
            // The constructor drops the time and the Kind (the result is Unspecified). AddDays
            // then rolls month and year, so 15:00 on a month's last day becomes 00:00 on the next
            // month's first day.
            return new DateTime(d.Year, d.Month, d.Day, 0, 0, 0).AddDays(1);
        }
        /// <summary>
        /// Returns today's midnight, thus resetting hour, minute, second
        /// </summary>
        /// <returns></returns>
        public static DateTime Midnight(this DateTime d)
        {
            // Same date with hour, minute, second and millisecond at zero. The Kind becomes
            // Unspecified through Time.
            return d.Time(0, 0, 0);
        }
        /// <summary>
        /// Returns a new DateTime based on Day and Month, but with new hours/min/sec.
        /// </summary>
        /// <param name="hour"></param>
        /// <param name="minute"></param>
        /// <param name="second"></param>
        /// <param name="ms"></param>
        /// <returns></returns>
        public static DateTime Time(this DateTime d, int hour, int minute, int second = 0, int ms = 0)
        {
            // Keeps year, month and day and sets the given clock fields. Out-of-range values, such
            // as hour 24 or minute 60, make the constructor throw ArgumentOutOfRangeException.
            // Kind is not carried over.
            return new DateTime(d.Year, d.Month, d.Day, hour, minute, second, ms);
        }
        /// <summary>
        /// Sets AtSecond. Seconds go from 00 -> 59.
        /// If ms are not set it will be 0. Milliseconds can be 0 > 999.
        /// </summary>
        /// <param name="second"></param>
        /// <param name="ms"></param>
        /// <returns></returns>
        public static DateTime AtSecond(this DateTime d, int second, int ms = 0)
        {
            // Only seconds and milliseconds are replaced. The same range checks as the constructor
            // apply, so second 60 throws.
            return new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, second, ms);
        }
        /// <summary>
        /// Resets seconds and milliseconds and keeps original hour and minute
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static DateTime ResetMinute(this DateTime d)
        {
            // Truncates to the whole minute. For example, 10:07:42.500 becomes 10:07:00.000.
            return new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0, 0);
        }
        /// <summary>
        /// Round up to nearest interval.
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="minutes"></param>
        /// <returns></returns>
        public static DateTime RoundUpToMinutes(this DateTime dt, int minutes)
        {
            // This is a ceiling division on ticks counted from tick 0, so intervals that divide a
            // day line up with the clock. With 15 minutes, 10:07 becomes 10:15 and 10:15:00
            // exactly stays as it is. Passing 0 minutes divides by zero and throws. The result has
            // Unspecified Kind.
            var d = TimeSpan.FromMinutes(minutes);
            return new DateTime(((dt.Ticks + d.Ticks - 1) / d.Ticks) * d.Ticks);
        }
        /// <summary>
        /// Returns a new DateTime with MilliSeconds and seconds reset, and the hour incremented by 1 unless already on the hour.
        /// </summary>
        /// <returns></returns>
        public static DateTime RoundToNextHour(this DateTime dt)
        {
            // If already on the hour, only seconds and milliseconds are cleared, so 10:00:45
            // becomes 10:00:00.
            if (dt.Minute == 0)
                return dt.Time(dt.Hour, dt.Minute, 0, 0);
            else
            {
                // Adding the hour before zeroing the minutes lets the date roll over. 10:20
                // becomes 11:00, and 23:30 becomes 00:00 on the next day.
                DateTime newDt = dt.AddHours(1);
                return newDt.Time(newDt.Hour, 0, 0, 0);
            }
        }
        #endregion

        #region Info about
        /// <summary>
        /// Returns week number. Code from http://stackoverflow.com/questions/11154673/get-the-correct-week-number-of-a-given-date
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int WeekNumber(this DateTime dt)
        {
            // Uses the current culture's calendar with the FirstDay rule and Monday as first
            // weekday. Week 1 is whichever week holds January 1, however few days it has, so the
            // numbers can differ from ISO 8601 weeks.
            return System.Globalization.DateTimeFormatInfo.CurrentInfo.Calendar.GetWeekOfYear(dt, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
        }
        public static TimeSpan ToTimeSpan(this DateTime dt)
        {
            // Only hour, minute and second are kept; milliseconds and the date are dropped.
            return new TimeSpan(dt.Hour, dt.Minute, dt.Second);
        }


        /// <summary>
        /// Counts whole years to now, using local time.
        /// </summary>
        public static int Age(this DateTime dt)
        {
            DateTime now = DateTime.Now;
            int calcedAge = now.Year - dt.Year;
            // If the anniversary hasn't come yet this year, a year is taken off. For example, for
            // someone born June 15, on June 14 twenty-four years later the calculation gives 24,
            // and because dt is after now minus 24 years, the result is 23.
            if (dt > now.AddYears(-calcedAge)) calcedAge--;
            return calcedAge;
        }
        public static bool CompareDate(this DateTime dt, DateTime dateTo)
        {
            // True when both fall on the same calendar day. Time of day and Kind are ignored.
            return (dt.Year == dateTo.Year && dt.Month == dateTo.Month && dt.Day == dateTo.Day);
        }

        /// <summary>
        /// Returns week number based on a single EpochDate.
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static int EpochWeekNumber(this DateTime dt, EpochDate.EpochName epochName)
        {
            // Counts weeks from the given EpochDate's DateTime, rounding up. Exactly 0 days gives
            // 0, 0.5 days gives 1, 7 days gives 1, and 7.01 days gives 2. Dates before the epoch
            // give zero or negative values.
            var startDt = new EpochDate(epochName);
            return (int)Math.Ceiling((dt - startDt.DateTime).TotalDays / 7);
        }
        #endregion










        #region Nullables
        /// <summary>
        /// Returns value or DateTime.Now
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime ValueOrNow(this DateTime? dateTime)
        {
            // A null value falls back to the current local time, read at the moment of the call.
            if (dateTime != null)
                return (DateTime)dateTime;
            return DateTime.Now;
        }
        /// <summary>
        /// Returns value or DateTime.Today
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static DateTime ValueOrToday(this DateTime? dateTime)
        {
            // A null value falls back to today's date at midnight.
            if (dateTime != null)
                return (DateTime)dateTime;
            return DateTime.Today;
        }
        #endregion

        #region Names (test)
        public static string DayName(this DateTime dt)
        {
            // DayOfWeek runs from Sunday = 0 to Saturday = 6, so DanishDayNames must start with
            // Sunday and hold seven entries.
            return DateTimeInfo.DanishDayNames[(int)dt.DayOfWeek];
        }
        public static string DayNameShort(this DateTime dt)
        {
            return DateTimeInfo.DanishDayNamesShort[(int)dt.DayOfWeek];
        }
        public static string DayOfMonth(this DateTime dt)
        {
            return dt.Day.ToString();
        }
        public static string MonthName(this DateTime dt)
        {
            // Month is 1-based and the array is 0-based, hence the minus one: January maps to
            // index 0.
            return DateTimeInfo.DanishMonthNames[dt.Month - 1];
        }
        public static string MonthNameShort(this DateTime dt)
        {
            return DateTimeInfo.DanishMonthNamesShort[dt.Month - 1];
        }
        public static string DayMonth(this DateTime dt)
        {
            // Gives the day without a leading zero, a period and the lowercased full month name,
            // such as "5. " followed by the month.
            return DayOfMonth(dt) + ". " + MonthName(dt).ToLower();
        }
        public static string YearFull(this DateTime dt)
        {
            return dt.ToString("yyyy");
        }
        public static string YearShort(this DateTime dt)
        {
            // Apostrophe plus a two-digit year, for example "'07".
            return "'" + dt.ToString("yy");
        }
        #endregion
        #region Verbose format date strings (test)
        public static string FormatDayMonthTime(this DateTime dt)
        {
            // The time comes from FormatTimeHHMM with midnight allowed, so it is never null here.
            return dt.FormatDayMonthTime(dt.FormatTimeHHMM());
        }
        public static string FormatDayMonthTime(this DateTime dt, string time)
        {
            // A null time drops the time and falls back to DayMonth, which uses the full month
            // name instead of the short one.
            if (time == null)
                return dt.DayMonth();

            return string.Format($"{dt.DayOfMonth()}. {dt.MonthNameShort().ToLower()} kl. {time}");
        }
        public static string FormatDayMonthVerbose(this DateTime dt, bool includeDayName)
        {
            // Without the day name, the output is just the day number and the lowercased full
            // month name. With it, the text follows the "<day name> d. <day>. <month>" pattern.
            if (!includeDayName)
                return dt.DayOfMonth() + ". " + dt.MonthName().ToLower();
            else
                return string.Format($"{dt.DayName()} d. {dt.DayOfMonth()}. {dt.MonthName().ToLower()}");
        }
        /// <summary>
        /// Short formatting. Includes dayname and prefix
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="includeDayName"></param>
        /// <returns></returns>
        public static string FormatDayMonthVerboseShort(this DateTime dt, bool includeDayName = true, bool includeDatePrefix = true)
        {
            // The "d. " prefix only appears when the day name is included.
            var datePrefix = includeDatePrefix ? "d. " : "";
            if (!includeDayName)
                return dt.DayOfMonth() + ". " + dt.MonthNameShort().ToLower();
            else
                return string.Format($"{dt.DayNameShort()} {datePrefix}{dt.DayOfMonth()}. {dt.MonthNameShort().ToLower()}");
        }


        public static string FormatDayMonthYearVerbose(this DateTime dt, bool includeDayName = true)
        {
            // The full four-digit year is always used here. The day-name flag decides between the
            // plain and the "<day name> d." forms.
            var year = dt.ToString("yyyy");
            if (!includeDayName)
                return string.Format($"{dt.DayOfMonth()}. {dt.MonthName().ToLower()} {year}");
            else
                return string.Format($"{dt.DayName()} d. {dt.DayOfMonth()}. {dt.MonthName().ToLower()} {year}");
        }
        /// <summary>
        /// Short formatting. Includes dayname and prefix, fullyear in string
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="includeDayName"></param>
        /// <returns></returns>
        public static string FormatDayMonthYearVerboseShort(this DateTime dt, bool includeDayName = true, bool includeDatePrefix = true)
        {
            // The year is appended after the short day-month text, separated by a space.
            var year = dt.ToString("yyyy");
            return dt.FormatDayMonthVerboseShort(includeDayName, includeDatePrefix) + " " + year;
        }


        public static string FormatDayMonthTimeVerbose(this DateTime dt)
        {
            // Fills in the time as H:mm with any leading hour zero dropped, then forwards to the
            // string overload.
            return dt.FormatDayMonthTimeVerbose(dt.FormatTimeHHMM());
        }
        public static string FormatDayMonthTimeVerbose(this DateTime dt, string time)
        {
            return string.Format($"{dt.DayName()} d. {dt.DayOfMonth()}. {dt.MonthName().ToLower()} kl. {time}");
        }


        public static string FormatDayMonthYearTimeVerbose(this DateTime dt)
        {
            // The overloads below default to the full year and the current time, and all end in
            // the (time, fullYear) overload.
            return dt.FormatDayMonthYearTimeVerbose(true);
        }
        public static string FormatDayMonthYearTimeVerbose(this DateTime dt, bool fullYear)
        {
            return dt.FormatDayMonthYearTimeVerbose(dt.FormatTimeHHMM(), fullYear);
        }
        public static string FormatDayMonthYearTimeVerbose(this DateTime dt, string time)
        {
            return dt.FormatDayMonthYearTimeVerbose(time, true);
        }
        public static string FormatDayMonthYearTimeVerbose(this DateTime dt, string time, bool fullYear)
        {
            // A short year is written as an apostrophe plus two digits, matching YearShort.
            var year = (fullYear ? dt.ToString("yyyy") : "'" + dt.ToString("yy"));
            return string.Format($"{dt.DayName()} d. {dt.DayOfMonth()}. {dt.MonthName().ToLower()} {year} kl. {time}");
        }


        /// <summary>
        /// Short formatting. Includes dayname and prefix (dateTime uses 24hour clock)
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="includeDayName"></param>
        /// <returns></returns>
        public static string FormatDayMonthTimeVerboseShort(this DateTime dt)
        {
            // Forwards with the formatted time and prefixes switched on.
            return dt.FormatDayMonthTimeVerboseShort(dt.FormatTimeHHMM(), true);
        }
        public static string FormatDayMonthTimeVerboseShort(this DateTime dt, string time)
        {
            return dt.FormatDayMonthTimeVerboseShort(time, true);
        }
        /// <summary>
        /// A call with no arguments binds to the parameterless overload above, because C# prefers a
        /// candidate that needs no default arguments. Both give the same result.
        /// </summary>
        public static string FormatDayMonthTimeVerboseShort(this DateTime dt, bool dateTimePrefixes = true)
        {
            return dt.FormatDayMonthTimeVerboseShort(dt.FormatTimeHHMM(), dateTimePrefixes);
        }
        public static string FormatDayMonthTimeVerboseShort(this DateTime dt, string time, bool dateTimePrefixes = true)
        {
            // The prefixes switch is on/off for "d. " and "kl. " together.
            var dayPrefix = dateTimePrefixes ? "d. " : "";
            var timePrefix = dateTimePrefixes ? "kl. " : "";
            return string.Format($"{dt.DayNameShort()} {dayPrefix}{dt.DayOfMonth()}. {dt.MonthNameShort().ToLower()} {timePrefix}{time}");
        }



        /// <summary>
        /// Short formatting. Includes dayname and prefix (dateTime uses 24hour clock)
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="includeDayName"></param>
        /// <returns></returns>
        public static string FormatDayMonthYearTimeVerboseShort(this DateTime dt)
        {
            // This overload and the next two feed the (time, fullYear) overload with the default
            // time or the full year filled in.
            return dt.FormatDayMonthYearTimeVerboseShort(dt.FormatTimeHHMM());
        }
        public static string FormatDayMonthYearTimeVerboseShort(this DateTime dt, bool fullYear)
        {
            return dt.FormatDayMonthYearTimeVerboseShort(dt.FormatTimeHHMM(), fullYear);
        }
        public static string FormatDayMonthYearTimeVerboseShort(this DateTime dt, string time)
        {
            return dt.FormatDayMonthYearTimeVerboseShort(time, true);
        }
        public static string FormatDayMonthYearTimeVerboseShort(this DateTime dt, string time, bool fullYear)
        {
            // This overload always includes the short day name.
            var year = (fullYear ? dt.ToString("yyyy") : "'" + dt.ToString("yy"));
            return string.Format($"{dt.DayNameShort()} d. {dt.DayOfMonth()}. {dt.MonthNameShort().ToLower()} {year} kl. {time}");
        }
        public static string FormatDayMonthYearTimeVerboseShort(this DateTime dt, bool includeDayName, bool fullYear)
        {
            // For example, TestFormat's call (false, true) binds to this overload, giving the date
            // without a day name and with the full year.
            return dt.FormatDayMonthYearTimeVerboseShort(dt.FormatTimeHHMM(), includeDayName, fullYear);
        }
        /// <summary>
        /// Full string or only day & month
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="includeDayName"></param>
        /// <param name="fullYear"></param>
        /// <returns></returns>
        public static string FormatDayMonthYearTimeVerboseShort(this DateTime dt, string time, bool includeDayName, bool fullYear)
        {
            // Only this overload lets the day name be left out; the year and "kl." time are always
            // present.
            var year = (fullYear ? dt.ToString("yyyy") : "'" + dt.ToString("yy"));
            if (!includeDayName)
                return string.Format($"{dt.DayOfMonth()}. {dt.MonthNameShort().ToLower()} {year} kl. {time}");
            else
                return string.Format($"{dt.DayNameShort()} d. {dt.DayOfMonth()}. {dt.MonthNameShort().ToLower()} {year} kl. {time}");
        }




        public static string FormatDateDDMMYYYY(this DateTime dt, string delimiter = "-")
        {
            // The delimiter becomes part of a custom format string. "-" is copied as it is, giving
            // "05-03-2021" style text, but "/" would be replaced by the culture's date separator.
            return dt.ToString($"dd{delimiter}MM{delimiter}yyyy");
        }


        /// <summary>
        /// Formats time to HH:mm (by default dropping a preceding 0)
        /// </summary>
        /// <param name="allowMidnight">Defaults to true, and only returns 00:00 if both hm are at 0.<br />
        /// Set it to false, to only return null if both h and m are at 0.</param>
        /// <returns></returns>
        public static string FormatTimeHHMM(this DateTime dt, bool allowMidnight = true)
        {
            // No prefix. With midnight allowed, the result is never null.
            return dt.FormatTimeHHMM(null, allowMidnight);
        }
        public static string FormatTimeHHMM(this DateTime dt, bool withDefaultPrefix, bool allowMidnight = true)
        {
            // true adds the "Kl." prefix, and false adds none.
            return dt.FormatTimeHHMM(withDefaultPrefix ? "Kl." : null, allowMidnight);
        }
        public static string FormatTimeHHMM(this DateTime dt, string prefix, bool allowMidnight = true)
        {
            // ':' in a custom format is the culture's time separator.
            string timeString = dt.ToString("HH:mm");
            // Only exact midnight returns null, and only when allowMidnight is false. Callers such
            // as FormatDayMonthTime(string) then drop the time part.
            if (timeString == "00:00" && !allowMidnight)
                return null;

            // One leading zero is removed, so "09:05" becomes "9:05" and an allowed midnight
            // becomes "0:00".
            if (timeString.FirstChar() == "0")
                timeString = timeString.Substring(1, timeString.Length - 1);

            // A prefix with visible characters goes in front of the time via EnsurePostfix(" ").
            if (prefix.HasVisibleCharacters())
                return prefix.EnsurePostfix(" ") + timeString;
            else
                return timeString;
        }

        /// <summary>
        /// Formats time to HH:mm:ss (by default does not drop a preceding 0)
        /// </summary>
        /// <param name="allowMidnight">Defaults to true, and only returns 00:00:00 if h, m and s are at 0.<br />
        /// Set it to false, to only return null if all are at 0.</param>
        /// <returns></returns>
        public static string FormatTimeHHMMSS(this DateTime dt, bool allowMidnight = true)
        {
            // Unlike the HH:mm variant, leading zeros are kept, so the text reads like "09:05:30".
            return dt.FormatTimeHHMMSS(null, allowMidnight);
        }
        public static string FormatTimeHHMMSS(this DateTime dt, bool withDefaultPrefix, bool allowMidnight = true)
        {
            return dt.FormatTimeHHMMSS(withDefaultPrefix ? "Kl." : null, allowMidnight);
        }
        public static string FormatTimeHHMMSS(this DateTime dt, string prefix, bool allowMidnight = true)
        {
            // Midnight is checked to the second, so 00:00:01 still formats.
            string timeString = dt.ToString("HH:mm:ss");
            if (timeString == "00:00:00" && !allowMidnight)
                return null;

            if (prefix.HasVisibleCharacters())
                return prefix.EnsurePostfix(" ") + timeString;
            else
                return timeString;
        }
        #endregion

        /// <summary>
        /// Text is built in a fixed order: day name, date part, year, then time. Where flags
        /// compete, the short day name beats the full one and DaySlashMonth beats
        /// DoubleDigitDateYear, which beats DoubleDigitDate, which beats separate day and month
        /// fields. A short year beats a full year, and HH:mm beats HH:mm:ss.
        /// </summary>
        public static string Format(this DateTime dt, DateTimeComponent components)
        {
            var hasDN = components.HasFlag(DateTimeComponent.DayName);
            var hasDNShort = components.HasFlag(DateTimeComponent.DayNameShort);
            var hasDOM = components.HasFlag(DateTimeComponent.DayOfMonth);
            var hasDOMDoubleDigit = components.HasFlag(DateTimeComponent.DayOfMonthDoubleDigit);
            var hasMN = components.HasFlag(DateTimeComponent.MonthName);
            var hasMNShort = components.HasFlag(DateTimeComponent.MonthNameShort);
            var hasMonthNumber = components.HasFlag(DateTimeComponent.MonthNumber);
            var hasMNDoubleDigit = components.HasFlag(DateTimeComponent.MonthNumberDoubleDigit);
            var hasY = components.HasFlag(DateTimeComponent.Year);
            var hasYS = components.HasFlag(DateTimeComponent.YearShort);
            var hasHHMM = components.HasFlag(DateTimeComponent.TimeHHMM);
            var hasHHMMSS = components.HasFlag(DateTimeComponent.TimeHHMMSS);
            var hasDDM = components.HasFlag(DateTimeComponent.DoubleDigitDate);
            var hasDDMY = components.HasFlag(DateTimeComponent.DoubleDigitDateYear);
            var hasDSM = components.HasFlag(DateTimeComponent.DaySlashMonth);

            var strBuilder = "";
            // "d. " is only added after a day name when a day number follows.
            if (hasDNShort)
            {
                strBuilder += dt.DayNameShort() + " ";
                if (hasDOM || hasDSM)
                    strBuilder += "d. ";
            }
            else if (hasDN)
            {
                strBuilder += dt.DayName() + " ";
                if (hasDOM || hasDSM)
                    strBuilder += "d. ";
            }


            // DaySlashMonth gives no leading zeros, for example "5/3 ". DoubleDigitDateYear gives
            // "05.03.2021 ", which already includes the year.
            if (hasDSM)
                strBuilder += string.Format($"{dt.DayOfMonth()}/{dt.Month} ");
            else if (hasDDMY)
                strBuilder += $"{dt.ToString("dd")}.{dt.ToString("MM")}.{dt.YearFull()} ";
            else if (hasDDM)
            {
                // With Year flagged, a period joins the year into "05.03.2021". With YearShort, a
                // space gives "05.03 '21". With neither, there is no trailing separator.
                strBuilder += dt.ToString("dd") + "." + dt.ToString("MM");
                if (hasY)    //Removes last space if adding year
                    strBuilder += ".";
                else if (hasYS)
                    strBuilder += " ";
            }
            else
            {
                // DayOfMonth gives "5. " with a space, while DayOfMonthDoubleDigit gives "05."
                // with none.
                if (hasDOM)
                    strBuilder += dt.DayOfMonth() + ". ";
                else if (hasDOMDoubleDigit)
                    strBuilder += dt.ToString("dd") + ".";

                // A month name is lowercased when text precedes it and keeps DateTimeInfo's casing
                // when it starts the string.
                if (hasMNShort)
                {
                    var monthName = strBuilder.Length > 0 ? dt.MonthNameShort().ToLower() : dt.MonthNameShort();
                    strBuilder += monthName + " ";
                }
                else if (hasMN)
                {
                    var monthName = strBuilder.Length > 0 ? dt.MonthName().ToLower() : dt.MonthName();
                    strBuilder += monthName + " ";
                }
            }


            // The year is skipped when DoubleDigitDateYear has already written it.
            if (!hasDDMY)
            {
                if (hasYS)
                    strBuilder += dt.YearShort() + " ";
                else if (hasY)
                    strBuilder += dt.YearFull() + " ";
            }


            // The trailing spaces left by the parts above are trimmed before a time is joined. The
            // time gets a leading space only when there is date text.
            var trimmedDate = strBuilder.Trim();
            var hasDate = trimmedDate.Length > 0;
            var space = hasDate ? " " : "";
            if (hasHHMM)
            {
                // FormatTimeHHMM(true) binds to the single-bool overload, meaning allowMidnight,
                // because C# prefers the candidate that needs no default arguments. The time
                // therefore comes without a prefix, for example "9:05".
                var timeStr = dt.FormatTimeHHMM(true).EnsurePrefix(space);
                if (hasDate)
                    timeStr = timeStr.ToLower();
                strBuilder = trimmedDate + timeStr;
            }
            else if (hasHHMMSS)
            {
                // The same binding happens for HHMMSS, giving, for example, "09:05:30".
                var timeStr = dt.FormatTimeHHMMSS(true).EnsurePrefix(space);
                if (hasDate)
                    timeStr = timeStr.ToLower();
                strBuilder = trimmedDate + timeStr;
            }

            // Without a time flag, the untrimmed text is returned, so a trailing space remains, as
            // in DayOfMonth|MonthName.
            return strBuilder;
        }

        /// <summary>
        /// Logs one Format result per combination, numbered from 1, through SSLogger.
        /// </summary>
        public static void TestFormat(this DateTime dt)
        {
            SSLogger.Log("Testing date formats:");
            var outputs = new[] {
                dt.FormatDayMonthYearTimeVerboseShort(false, true),
                dt.Format(DateTimeComponent.TimeHHMM),
                dt.Format(DateTimeComponent.TimeHHMMSS),
                dt.Format(DateTimeComponent.DayName | DateTimeComponent.TimeHHMM),
                dt.Format(DateTimeComponent.DayName | DateTimeComponent.DayOfMonth | DateTimeComponent.MonthName | DateTimeComponent.TimeHHMM),
                dt.Format(DateTimeComponent.DayNameShort | DateTimeComponent.DayOfMonth | DateTimeComponent.MonthNameShort | DateTimeComponent.Year | DateTimeComponent.TimeHHMM),
                dt.Format(DateTimeComponent.DayNameShort | DateTimeComponent.DaySlashMonth),
                dt.Format(DateTimeComponent.DoubleDigitDate),
                dt.Format(DateTimeComponent.DoubleDigitDateYear),
                dt.Format(DateTimeComponent.DoubleDigitDateYear),
                dt.Format(DateTimeComponent.DayOfMonthDoubleDigit | DateTimeComponent.MonthNumberDoubleDigit | DateTimeComponent.YearShort),
                dt.Format(DateTimeComponent.DaySlashMonth),
                dt.Format(DateTimeComponent.DaySlashMonth | DateTimeComponent.TimeHHMM),
                dt.Format(DateTimeComponent.DaySlashMonth | DateTimeComponent.YearShort | DateTimeComponent.TimeHHMM),
                dt.Format(DateTimeComponent.DayName | DateTimeComponent.DaySlashMonth | DateTimeComponent.Year | DateTimeComponent.TimeHHMM),
                dt.Format(DateTimeComponent.DayNameShort | DateTimeComponent.DaySlashMonth | DateTimeComponent.YearShort | DateTimeComponent.TimeHHMM),
                dt.Format(DateTimeComponent.MonthName),
                dt.Format(DateTimeComponent.MonthNameShort),
                dt.Format(DateTimeComponent.DayOfMonth | DateTimeComponent.MonthName),
                dt.Format(DateTimeComponent.DayOfMonth | DateTimeComponent.MonthNameShort),
                dt.Format(DateTimeComponent.DayName),
                dt.Format(DateTimeComponent.DayNameShort),
                dt.Format(DateTimeComponent.DayName | DateTimeComponent.DayOfMonthDoubleDigit | DateTimeComponent.MonthNumberDoubleDigit | DateTimeComponent.Year),
                dt.Format(DateTimeComponent.DayName | DateTimeComponent.DayOfMonthDoubleDigit | DateTimeComponent.MonthNumberDoubleDigit | DateTimeComponent.Year | DateTimeComponent.TimeHHMM)
            };

            var index = 0;
            foreach (var entry in outputs)
            {
                // The check comes before the increment, so entries 1 to 9 get a padding space and
                // line up with the two-digit numbers.
                var prefix = index < 9 ? " " : "";
                SSLogger.Log($" > Format {prefix}{(++index).ToString()}: {entry}");
            }
        }
    }
}
