// Replacement (stubs/) for EWSoftware.PDI: a BYDAY entry (day of week, optional instance) and its collection.
using System;
using System.Collections.ObjectModel;

namespace EWSoftware.PDI
{
    public class DayInstance
    {
        private static readonly string[] Abbreviations = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

        /// <summary>0 means every such day in the period; 1 the first, -1 the last, and so on.</summary>
        public int Instance { get; set; }

        public DayOfWeek DayOfWeek { get; set; }

        public DayInstance(DayOfWeek dayOfWeek) : this(0, dayOfWeek)
        {
        }

        public DayInstance(int instance, DayOfWeek dayOfWeek)
        {
            Instance = instance;
            DayOfWeek = dayOfWeek;
        }

        /// <summary>Parses an iCalendar BYDAY entry such as "MO", "3MO", "-1FR" or "+2TU".</summary>
        public static DayInstance Parse(string value)
        {
            string text = value.Trim().ToUpperInvariant();
            if (text.Length < 2)
            {
                throw new FormatException($"Invalid day instance: {value}");
            }
            int day = Array.IndexOf(Abbreviations, text.Substring(text.Length - 2));
            if (day < 0)
            {
                throw new FormatException($"Invalid day instance: {value}");
            }
            string instance = text.Substring(0, text.Length - 2);
            return new DayInstance(instance.Length == 0 ? 0 : int.Parse(instance), (DayOfWeek)day);
        }

        public static string Abbreviation(DayOfWeek dayOfWeek) => Abbreviations[(int)dayOfWeek];

        public override string ToString() => (Instance == 0 ? string.Empty : Instance.ToString()) + Abbreviation(DayOfWeek);

        /// <summary>The vCalendar 1.0 form: "MO", or "3+ MO" / "1- FR" with an instance.</summary>
        public string ToVCalendarString() => Instance == 0
            ? Abbreviation(DayOfWeek)
            : $"{Math.Abs(Instance)}{(Instance < 0 ? "-" : "+")} {Abbreviation(DayOfWeek)}";
    }

    public class DayInstanceCollection : Collection<DayInstance>
    {
        public void AddRange(DaysOfWeek days, int instance = 0)
        {
            foreach (DayOfWeek day in new[] { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday })
            {
                if ((days & (DaysOfWeek)(1 << (int)day)) != 0)
                {
                    Add(new DayInstance(instance, day));
                }
            }
        }
    }

    /// <summary>A collection of integers that ignores a value it already holds.</summary>
    public class UniqueIntegerCollection : Collection<int>
    {
        protected override void InsertItem(int index, int item)
        {
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }

        protected override void SetItem(int index, int item)
        {
            if (!Contains(item))
            {
                base.SetItem(index, item);
            }
        }
    }
}
