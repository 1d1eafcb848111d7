/*
 * Turns a Java Date into a .NET DateTime holding only the calendar day read in UTC, so the time of
 * day is dropped.
 */
using System;
using API = Java.Util;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class JavaDateExtensions
    {
        public static DateTime ToDateTime(this API.Date javaDate)
        {
            // A UTC calendar fixes which day is read whatever the device time zone is; the
            // result's Kind stays Unspecified.
            API.Calendar cal = API.Calendar.GetInstance(API.TimeZone.GetTimeZone("UTC"));
            cal.Time = javaDate;

            int year = cal.Get(API.CalendarField.Year);
            int month = cal.Get(API.CalendarField.Month) + 1; // month ranges from 0-11
            int day = cal.Get(API.CalendarField.DayOfMonth);

            return new DateTime(year, month, day);
        }
    }
}
