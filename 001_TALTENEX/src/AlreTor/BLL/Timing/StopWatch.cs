/*
 * Measures elapsed wall-clock time between Start and Stop using DateTime.Now; Running is only a
 * flag and drives nothing.
 */
using System;

namespace AlreTor.BLL.Timing
{
    public class StopWatch
    {
        public DateTime Created { get; private set; }
        public DateTime MeasureStart { get; private set; }
        public DateTime MeasureEnd { get; private set; }

        public bool Running { get; private set; }

        /// <summary>
        /// Zero until both Start and Stop have been called, since unset DateTime values have zero
        /// ticks. Calling Start again after Stop keeps the old MeasureEnd, so Duration is negative
        /// until the next Stop.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (MeasureStart.Ticks == 0 || MeasureEnd.Ticks == 0)
                    return new TimeSpan(0);

                return MeasureEnd - MeasureStart;
            }
        }

        public string DurationText
        {
            get
            {
                return "Execution duration (ms): " + Duration.TotalMilliseconds.ToString();
            }
        }

        public StopWatch()
        {
            Created = DateTime.Now;
        }

        public static StopWatch Create(bool autoStart = true)
        {
            var instance = new StopWatch();
            if (autoStart)
                instance.Start();
            return instance;
        }

        public void Start()
        {
            MeasureStart = DateTime.Now;
            Running = true;
        }

        /// <summary>
        /// Returns whole milliseconds, truncated, so 12.9 ms gives 12.
        /// </summary>
        public int Stop()
        {
            MeasureEnd = DateTime.Now;
            Running = false;

            return (int)(MeasureEnd - MeasureStart).TotalMilliseconds;
        }
    }
}
