/*
 * Pads an operation to a minimum duration. Initialize records the start time, the caller does its
 * work, and awaiting Finalize waits out whatever is left of the minimum.
 */
using System;
using System.Threading.Tasks;

namespace AlreTor.BLL.Timing
{
    public class Throttle
    {
        DateTime _start;
        DateTime _end;
        TimeSpan _duration;
        
        public TimeSpan Throttled { get; set; }

        /// <summary>
        /// Milliseconds still left of the minimum, or 0 once it has passed; reading this property
        /// does not wait.
        /// </summary>
        public double Remaining
        {
            get 
            {
                var duration = DateTime.Now - _start;
                if(duration.TotalMilliseconds < _duration.TotalMilliseconds)
                    return _duration.TotalMilliseconds - duration.TotalMilliseconds;
                    
                return 0;
            }
        }

        Throttle(double durationMS)
        {
            _duration = TimeSpan.FromMilliseconds(durationMS);
            _start = DateTime.Now;
        }

        public static Throttle Initialize(double durationMS)
        {
            return new Throttle(durationMS);
        }

        /// <summary>
        /// Uses a default minimum of 750 ms.
        /// </summary>
        public static Throttle Initialize()
        {
            return new Throttle(750);
        }

        /// <summary>
        /// Example: with a 750 ms minimum, work that takes 300 ms waits 450 ms and sets Throttled
        /// to 450 ms. Work that takes 900 ms returns at once with Throttled at zero.
        /// </summary>
        public async Task Finalize()
        {
            _end = DateTime.Now;

            var duration = _end - _start;
            double delay = 0;

            if(duration.TotalMilliseconds < _duration.TotalMilliseconds)
            {
                delay = _duration.TotalMilliseconds - duration.TotalMilliseconds;
                await Task.Delay(TimeSpan.FromMilliseconds(delay));
            }

            Throttled = TimeSpan.FromMilliseconds(delay);
        }
    }
}
