// Plain Android stand-in (stubs/): java.util.Calendar in the machine's local time zone, with
// Java's field conventions (MONTH from 0, DAY_OF_WEEK from 1 = Sunday).
using System;

namespace Java.Util
{
    public enum CalendarField
    {
        Year = 1,
        Month = 2,
        DayOfMonth = 5,
        DayOfWeek = 7,
        HourOfDay = 11,
        Minute = 12,
        Second = 13,
        Millisecond = 14
    }

    public partial class Calendar : Java.Lang.Object
    {
        TimeZone zone;

        public static Calendar GetInstance(TimeZone zone) => new Calendar { Time = new Date(), zone = zone };

        public static Calendar Instance => new Calendar { Time = new Date() };

        public Date Time { get; set; }

        public int Get(CalendarField field)
        {
            var utc = DateTimeOffset.FromUnixTimeMilliseconds(Time.Time);
            var local = zone == null ? utc.ToLocalTime() : utc.ToOffset(zone.Info.GetUtcOffset(utc));
            // Fields outside this list, such as Java's AM_PM or WEEK_OF_YEAR, give 0 here, while
            // Java returns their values.
            return field switch
            {
                CalendarField.Year => local.Year,
                CalendarField.Month => local.Month - 1,
                CalendarField.DayOfMonth => local.Day,
                CalendarField.DayOfWeek => (int)local.DayOfWeek + 1,
                CalendarField.HourOfDay => local.Hour,
                CalendarField.Minute => local.Minute,
                CalendarField.Second => local.Second,
                CalendarField.Millisecond => local.Millisecond,
                _ => 0
            };
        }
    }
}

namespace Java.Util
{
    public partial class TimeZone : Java.Lang.Object
    {
        internal TimeZoneInfo Info { get; private set; }

        /// <summary>The zone with the given id; an unknown id gives UTC, as in Java.</summary>
        public static TimeZone GetTimeZone(string id)
        {
            try { return new TimeZone { Info = TimeZoneInfo.FindSystemTimeZoneById(id) }; }
            catch (TimeZoneNotFoundException) { return new TimeZone { Info = TimeZoneInfo.Utc }; }
        }
    }
}
