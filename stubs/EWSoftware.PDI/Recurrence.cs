// Replacement (stubs/) for EWSoftware.PDI: a recurrence rule (iCalendar RRULE) with parsing and its string forms.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace EWSoftware.PDI
{
    public class Recurrence
    {
        private const string DateTimeFormat = "yyyyMMdd'T'HHmmss";
        private const string StartDateTimeProperty = "X-EWSOFTWARE-DTSTART";

        private int _maximumOccurrences;
        private DateTime _recurUntil = DateTime.MaxValue;
        private int _interval = 1;

        public DateTime StartDateTime { get; set; }

        public RecurFrequency Frequency { get; set; } = RecurFrequency.Undefined;

        public int Interval
        {
            get => _interval;
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "The interval must be at least 1");
                }
                _interval = value;
            }
        }

        /// <summary>The number of occurrences (COUNT); setting it ends the rule by count instead of by date.</summary>
        public int MaximumOccurrences
        {
            get => _maximumOccurrences;
            set
            {
                if (value < 0 || value > 999)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), "The count must be between 0 and 999");
                }
                _maximumOccurrences = value;
                if (value != 0)
                {
                    _recurUntil = DateTime.MaxValue;
                }
            }
        }

        /// <summary>The end date (UNTIL); setting it ends the rule by date instead of by count.</summary>
        public DateTime RecurUntil
        {
            get => _recurUntil;
            set
            {
                _recurUntil = value;
                if (value != DateTime.MaxValue)
                {
                    _maximumOccurrences = 0;
                }
            }
        }

        public DayOfWeek WeekStart { get; set; } = DayOfWeek.Monday;

        public DayInstanceCollection ByDay { get; } = new DayInstanceCollection();

        public UniqueIntegerCollection ByMonthDay { get; } = new UniqueIntegerCollection();

        public UniqueIntegerCollection BySetPos { get; } = new UniqueIntegerCollection();

        public UniqueIntegerCollection ByMonth { get; } = new UniqueIntegerCollection();

        public Recurrence()
        {
        }

        public Recurrence(string recurrence)
        {
            Parse(recurrence);
        }

        /// <summary>Clears the rule parts so that a new pattern can be set.</summary>
        public void Reset()
        {
            Frequency = RecurFrequency.Undefined;
            _interval = 1;
            _maximumOccurrences = 0;
            _recurUntil = DateTime.MaxValue;
            WeekStart = DayOfWeek.Monday;
            ByDay.Clear();
            ByMonthDay.Clear();
            BySetPos.Clear();
            ByMonth.Clear();
        }

        /// <summary>Every <paramref name="recurInterval"/> weeks on the given days.</summary>
        public void RecurWeekly(int recurInterval, DaysOfWeek daysOfWeek)
        {
            ResetPattern(RecurFrequency.Weekly, recurInterval);
            ByDay.AddRange(daysOfWeek);
        }

        /// <summary>Every <paramref name="recurInterval"/> months on the given day of the month.</summary>
        public void RecurMonthly(int day, int recurInterval)
        {
            ResetPattern(RecurFrequency.Monthly, recurInterval);
            ByMonthDay.Add(day);
        }

        /// <summary>
        /// Every <paramref name="recurInterval"/> months on the given occurrence of the days: a single
        /// day carries the occurrence itself (e.g. 3MO); several days are narrowed by BYSETPOS.
        /// </summary>
        public void RecurMonthly(DayOccurrence occur, DaysOfWeek daysOfWeek, int recurInterval)
        {
            ResetPattern(RecurFrequency.Monthly, recurInterval);
            var days = new DayInstanceCollection();
            days.AddRange(daysOfWeek);
            if (days.Count == 1)
            {
                ByDay.Add(new DayInstance((int)occur, days[0].DayOfWeek));
            }
            else
            {
                days.ToList().ForEach(ByDay.Add);
                if (occur != DayOccurrence.None)
                {
                    BySetPos.Add((int)occur);
                }
            }
        }

        private void ResetPattern(RecurFrequency frequency, int recurInterval)
        {
            ByDay.Clear();
            ByMonthDay.Clear();
            BySetPos.Clear();
            ByMonth.Clear();
            Frequency = frequency;
            Interval = recurInterval;
        }

        /// <summary>
        /// Parses an iCalendar rule such as "FREQ=MONTHLY;INTERVAL=2;BYDAY=-1FR;COUNT=5" (an "RRULE:"
        /// prefix and the start date/time property are accepted). Throws on an invalid rule.
        /// </summary>
        public void Parse(string recurrence)
        {
            if (string.IsNullOrWhiteSpace(recurrence))
            {
                throw new ArgumentException("The recurrence rule is empty", nameof(recurrence));
            }
            string rule = recurrence.Trim();
            if (rule.StartsWith("RRULE:", StringComparison.OrdinalIgnoreCase))
            {
                rule = rule.Substring(6);
            }
            Reset();

            foreach (string part in rule.Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = part.IndexOf('=');
                if (equals < 1)
                {
                    throw new FormatException($"Invalid recurrence rule part: {part}");
                }
                string name = part.Substring(0, equals).Trim().ToUpperInvariant();
                string value = part.Substring(equals + 1).Trim();
                switch (name)
                {
                    case "FREQ":
                        Frequency = Enum.TryParse(value, true, out RecurFrequency frequency) && frequency != RecurFrequency.Undefined
                            ? frequency
                            : throw new FormatException($"Invalid frequency: {value}");
                        break;
                    case "INTERVAL":
                        Interval = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "COUNT":
                        MaximumOccurrences = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "UNTIL":
                        RecurUntil = ParseDateTime(value);
                        break;
                    case "WKST":
                        WeekStart = DayInstance.Parse(value).DayOfWeek;
                        break;
                    case "BYDAY":
                        Split(value).ForEach(x => ByDay.Add(DayInstance.Parse(x)));
                        break;
                    case "BYMONTHDAY":
                        AddIntegers(ByMonthDay, value, 1, 31);
                        break;
                    case "BYSETPOS":
                        AddIntegers(BySetPos, value, 1, 366);
                        break;
                    case "BYMONTH":
                        AddIntegers(ByMonth, value, 1, 12);
                        break;
                    case StartDateTimeProperty:
                        StartDateTime = ParseDateTime(value);
                        break;
                    default:
                        throw new FormatException($"Unsupported recurrence rule part: {name}");
                }
            }

            if (Frequency == RecurFrequency.Undefined)
            {
                throw new FormatException("The recurrence rule has no frequency");
            }
        }

        private static List<string> Split(string value) =>
            value.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();

        /// <summary>Adds the values, each within [-max, -min] or [min, max].</summary>
        private static void AddIntegers(UniqueIntegerCollection target, string value, int min, int max)
        {
            foreach (string item in Split(value))
            {
                int number = int.Parse(item, CultureInfo.InvariantCulture);
                if (Math.Abs(number) < min || Math.Abs(number) > max)
                {
                    throw new FormatException($"Value out of range: {number}");
                }
                target.Add(number);
            }
        }

        private static DateTime ParseDateTime(string value)
        {
            string text = value.TrimEnd('Z', 'z');
            string[] formats = { DateTimeFormat, "yyyyMMdd" };
            return DateTime.ParseExact(text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        /// <summary>The iCalendar rule, without the start date/time.</summary>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("FREQ=").Append(Frequency.ToString().ToUpperInvariant());
            if (MaximumOccurrences != 0)
            {
                sb.Append(";COUNT=").Append(MaximumOccurrences);
            }
            else if (RecurUntil != DateTime.MaxValue)
            {
                sb.Append(";UNTIL=").Append(RecurUntil.ToString(DateTimeFormat, CultureInfo.InvariantCulture));
            }
            if (Interval != 1)
            {
                sb.Append(";INTERVAL=").Append(Interval);
            }
            if (WeekStart != DayOfWeek.Monday)
            {
                sb.Append(";WKST=").Append(DayInstance.Abbreviation(WeekStart));
            }
            if (ByMonth.Count > 0)
            {
                sb.Append(";BYMONTH=").Append(string.Join(",", ByMonth));
            }
            if (ByMonthDay.Count > 0)
            {
                sb.Append(";BYMONTHDAY=").Append(string.Join(",", ByMonthDay));
            }
            if (ByDay.Count > 0)
            {
                sb.Append(";BYDAY=").Append(string.Join(",", ByDay));
            }
            if (BySetPos.Count > 0)
            {
                sb.Append(";BYSETPOS=").Append(string.Join(",", BySetPos));
            }
            return sb.ToString();
        }

        /// <summary>The iCalendar rule with the start date/time as the extended property X-EWSOFTWARE-DTSTART.</summary>
        public string ToStringWithStartDateTime()
        {
            return $"{ToString()};{StartDateTimeProperty}={StartDateTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture)}";
        }

        /// <summary>
        /// The vCalendar 1.0 basic form, e.g. "W2 MO WE #10", "MD1 15 #0" or "MP1 1- FR 20241231T000000";
        /// rule parts the basic grammar lacks (BYSETPOS, BYMONTH, WKST) are left out.
        /// </summary>
        public string ToVCalendarString()
        {
            var sb = new StringBuilder();
            switch (Frequency)
            {
                case RecurFrequency.Daily:
                    sb.Append('D').Append(Interval);
                    break;
                case RecurFrequency.Weekly:
                    sb.Append('W').Append(Interval);
                    foreach (DayInstance day in ByDay)
                    {
                        sb.Append(' ').Append(DayInstance.Abbreviation(day.DayOfWeek));
                    }
                    break;
                case RecurFrequency.Monthly when ByDay.Count > 0:
                    sb.Append("MP").Append(Interval);
                    foreach (DayInstance day in ByDay)
                    {
                        int instance = day.Instance != 0 ? day.Instance : BySetPos.Count > 0 ? BySetPos[0] : 1;
                        sb.Append(' ').Append(new DayInstance(instance, day.DayOfWeek).ToVCalendarString());
                    }
                    break;
                case RecurFrequency.Monthly:
                    sb.Append("MD").Append(Interval);
                    foreach (int day in ByMonthDay)
                    {
                        sb.Append(' ').Append(day < 0 ? $"{-day}-" : day.ToString(CultureInfo.InvariantCulture));
                    }
                    break;
                case RecurFrequency.Yearly:
                    sb.Append("YM").Append(Interval);
                    foreach (int month in ByMonth)
                    {
                        sb.Append(' ').Append(month);
                    }
                    break;
                default:
                    return string.Empty;
            }
            if (MaximumOccurrences != 0)
            {
                sb.Append(" #").Append(MaximumOccurrences);
            }
            else if (RecurUntil != DateTime.MaxValue)
            {
                sb.Append(' ').Append(RecurUntil.ToString(DateTimeFormat, CultureInfo.InvariantCulture));
            }
            else
            {
                sb.Append(" #0");
            }
            return sb.ToString();
        }
    }
}
