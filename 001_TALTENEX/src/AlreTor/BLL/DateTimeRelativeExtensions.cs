// Short day-month-year text that names today/tomorrow/yesterday relatively when asked.
using System;

namespace AlreTor.BLL
{
    public static class DateTimeRelativeExtensions
    {
        public static string FormatDayMonthYearVerboseShort(this DateTime dt, bool relative)
        {
            if (relative)
            {
                var days = (dt.Date - DateTime.Today).Days;
                if (days == 0) return "I dag";
                if (days == 1) return "I morgen";
                if (days == -1) return "I går";
            }
            return dt.FormatDayMonthYearVerboseShort(true, true);
        }
    }
}
