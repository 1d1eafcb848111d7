// Replacement (stubs/) for EWSoftware.PDI: the recurrence enums the app uses.
using System;

namespace EWSoftware.PDI
{
    public enum RecurFrequency
    {
        Undefined,
        Yearly,
        Monthly,
        Weekly,
        Daily,
        Hourly,
        Minutely,
        Secondly
    }

    /// <summary>Which occurrence of a day in the period; Last is -1 in a rule.</summary>
    public enum DayOccurrence
    {
        None = 0,
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Last = -1
    }

    [Flags]
    public enum DaysOfWeek
    {
        None = 0x00,
        Sunday = 0x01,
        Monday = 0x02,
        Tuesday = 0x04,
        Wednesday = 0x08,
        Thursday = 0x10,
        Friday = 0x20,
        Saturday = 0x40,
        Weekdays = Monday | Tuesday | Wednesday | Thursday | Friday,
        Weekends = Saturday | Sunday,
        EveryDay = Weekdays | Weekends
    }
}
