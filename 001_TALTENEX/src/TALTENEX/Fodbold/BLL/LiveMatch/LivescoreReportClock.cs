using System;

namespace TALTENEX.Fodbold.BLL.LiveMatch
{
    /// <summary>
    /// The live score reporter's match clock. Minute and Second are the time run since the current
    /// period started; MatchMinute is the match minute shown (counting from the period's first
    /// minute and stopping at the period's end), MatchExtraMinute the added time beyond that end.
    /// </summary>
    public class LivescoreReportClock
    {
        public DateTime PeriodStart { get; private set; }
        public int PeriodFirstMinute { get; private set; }
        public int PeriodLastMinute { get; private set; }
        public bool IsRunning { get; private set; }

        public int Minute { get; private set; }
        public int Second { get; private set; }
        public int MatchMinute { get; private set; }
        public int MatchSecond { get; private set; }
        public int MatchExtraMinute { get; private set; }

        public LivescoreReportClock(DateTime periodStart, int periodFirstMinute, int periodLastMinute, bool isRunning)
        {
            PeriodStart = periodStart;
            PeriodFirstMinute = periodFirstMinute;
            PeriodLastMinute = periodLastMinute;
            IsRunning = isRunning;
            Update(periodStart);
        }

        public void Update(DateTime now)
        {
            var run = IsRunning ? now - PeriodStart : TimeSpan.Zero;
            if (run < TimeSpan.Zero) run = TimeSpan.Zero;

            Minute = (int)run.TotalMinutes;
            Second = run.Seconds;
            MatchSecond = Second;

            var minute = PeriodFirstMinute + Minute + 1;
            if (PeriodLastMinute > 0 && minute > PeriodLastMinute)
            {
                MatchMinute = PeriodLastMinute;
                MatchExtraMinute = minute - PeriodLastMinute;
            }
            else
            {
                MatchMinute = minute;
                MatchExtraMinute = 0;
            }
        }
    }
}
