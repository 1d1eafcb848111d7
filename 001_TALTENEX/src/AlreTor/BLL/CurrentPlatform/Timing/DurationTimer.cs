/*
 * Wraps Android's CountDownTimer as a C# class. Each tick stores the remaining time and raises
 * Ticked, and the end of the countdown raises Finished.
 */
using System;

using Android.OS;

namespace AlreTor.BLL.CurrentPlatform.Timing
{
    public class DurationTimer : CountDownTimer
    {
        /// <summary>
        /// Is updated on each tick before Ticked is raised, so handlers read the current value. It
        /// is not reset when the timer finishes.
        /// </summary>
        public long MillisUntilFinished { get; private set; }

        public event EventHandler<EventArgs> Finished;

        void RaiseFinished()
        {
            if (Finished != null)
                Finished(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> Ticked;

        void RaiseTicked()
        {
            if (Ticked != null)
                Ticked(this, EventArgs.Empty);
        }

        /// <summary>
        /// Uses the whole duration as the tick interval.
        /// </summary>
        public DurationTimer(long duration) : base(duration, duration)
        {
        }

        public DurationTimer(long duration, long tickInterval) : base(duration, tickInterval)
        {
        }

        public override void OnFinish()
        {
            RaiseFinished();
        }

        public override void OnTick(long millisUntilFinished)
        {
            MillisUntilFinished = millisUntilFinished;
            RaiseTicked();
        }
    }
}
