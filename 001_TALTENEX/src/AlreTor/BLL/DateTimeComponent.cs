using System;

namespace AlreTor.BLL
{
    /// <summary>
    /// The parts of a date and time that DateTimeExtensions.Format writes; combine them with '|'.
    /// </summary>
    [Flags]
    public enum DateTimeComponent
    {
        None = 0,
        DayName = 1 << 0,
        DayNameShort = 1 << 1,
        DayOfMonth = 1 << 2,
        DayOfMonthDoubleDigit = 1 << 3,
        MonthName = 1 << 4,
        MonthNameShort = 1 << 5,
        MonthNumber = 1 << 6,
        MonthNumberDoubleDigit = 1 << 7,
        Year = 1 << 8,
        YearShort = 1 << 9,
        TimeHHMM = 1 << 10,
        TimeHHMMSS = 1 << 11,
        DoubleDigitDate = 1 << 12,
        DoubleDigitDateYear = 1 << 13,
        DaySlashMonth = 1 << 14
    }
}
