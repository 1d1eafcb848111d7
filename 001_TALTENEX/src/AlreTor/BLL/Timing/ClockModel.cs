/*
 * Tracks wall-clock time with a one-second System.Timers.Timer. On each tick it reads
 * DateTime.Now, raises SecondChanged, MinuteChanged and HourChanged only for the parts that
 * changed, and calls the matching virtual hooks for derived classes. It also owns countdowns, each
 * with its own timer, and re-raises their Updated and Finished events with the countdown wrapped
 * in ClockModelEventArgs. Timer callbacks run on thread-pool threads, so events raised from them
 * reach their handlers off the thread that created the clock.
 */
using System;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Collections.Generic;

namespace AlreTor.BLL.Timing
{
    public class ClockModel
    {
        public enum ClockState
        {
            Null,
            Idle,
            Running,
            Stopped
        }

        /// <summary>
        /// Counts down from the moment of construction using its own timer. TimeLeft is recomputed
        /// from the fixed end time on each tick rather than decremented, so late ticks do not add
        /// up to drift.
        /// </summary>
        public class CountDown 
        {

            public event EventHandler<EventArgs> Updated;
            void RaiseUpdated()
            {
                if (this.Updated != null)
                {
                    this.Updated(this, EventArgs.Empty);
                }
            }

            public event EventHandler<EventArgs> Finished;
            void RaiseFinished()
            {
                if (Finished != null)
                {
                    Finished(this, EventArgs.Empty);
                }
            }

            System.Timers.Timer timer;

            public int Duration { get; private set; }
            public TimeSpan TimeLeft { get; private set; }
            public DateTime StartTime { get; private set; } 
            public DateTime FinishTime { get; private set; } 
            public bool DidComplete { get; private set; }
            public Guid GUID { get; private set; }

            /// <summary>
            /// The end time in ticks, fixed at construction as StartTime plus the duration.
            /// </summary>
            long endTimeTicks;

            public CountDown(int durationMS)
            {
                Duration = durationMS;
                StartTime = DateTime.Now;
                this.GUID = Guid.NewGuid();
                endTimeTicks = StartTime.AddMilliseconds(durationMS).Ticks;
                // TimeLeft starts equal to the duration; for 5000 ms it is 5 seconds.
                TimeLeft = new TimeSpan(endTimeTicks - StartTime.Ticks);
                
                timer = new System.Timers.Timer(1000);
                timer.Elapsed += timer_Elapsed;
                timer.Start();
                
                // Raised inside the constructor, so handlers attached afterwards, as in
                // AddCountDown, never see this first update.
                RaiseUpdated();
            }

            /// <summary>
            /// Same as the other constructor, but the caller chooses the tick interval in
            /// milliseconds instead of 1000.
            /// </summary>
            public CountDown(int durationMS, double updateInterval)
            {
                Duration = durationMS;
                StartTime = DateTime.Now;
                this.GUID = Guid.NewGuid();
                endTimeTicks = StartTime.AddMilliseconds(durationMS).Ticks;
                TimeLeft = new TimeSpan(endTimeTicks - StartTime.Ticks);

                timer = new System.Timers.Timer(updateInterval);
                timer.Elapsed += timer_Elapsed;
                timer.Start();

                RaiseUpdated();
            }

            /// <summary>
            /// A null timer marks a countdown that has already finished, so repeat calls do nothing
            /// and Finished is raised once. When this is called before the end time, DidComplete
            /// stays false.
            /// </summary>
            public void Finish()
            {
                if (timer == null)
                {
                    return;
                }
                
                FinishTime = DateTime.Now;

                timer.Elapsed -= timer_Elapsed;
                timer.Stop();
                timer.Dispose();
                timer = null;

                RaiseFinished();
            }

            /// <summary>
            /// Updated is raised before the end check, so the last update can show a negative
            /// TimeLeft. Example: 2500 ms with a 1000 ms interval ticks at about 1.5 s, 0.5 s and
            /// -0.5 s left, and the third tick completes it.
            /// </summary>
            private void timer_Elapsed(object sender, ElapsedEventArgs e)
            {
                long current = DateTime.Now.Ticks;
                TimeLeft = new TimeSpan(endTimeTicks - current);

                RaiseUpdated();

                if (current >= endTimeTicks)
                {
                    DidComplete = true;
                    Finish();
                }
            }
        }



        /// <summary>
        /// A random GUID string, created once in the constructor.
        /// </summary>
        protected string ID
        {
            get { return _id; }
        }

        public int CurrentHour { get; private set; }
        public int CurrentMinute { get; private set; }
        public int CurrentSecond { get; private set; }

        public ClockState State { get; private set; }

        string _id;
        System.Timers.Timer timer;

        /// <summary>
        /// Lap times as DateTime ticks, appended by SetLap.
        /// </summary>
        List<long> laps;
        List<CountDown> countDowns;

        public event EventHandler<EventArgs> SecondChanged;
        void RaiseSecondChanged()
        {
            if (this.SecondChanged != null)
            {
                this.SecondChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> MinuteChanged;
        void RaiseMinuteChanged()
        {
            if (this.MinuteChanged != null)
            {
                this.MinuteChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler<EventArgs> HourChanged;
        void RaiseHourChanged()
        {
            if (this.HourChanged != null)
            {
                this.HourChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler<ClockModelEventArgs> CountDownUpdated;
        void RaiseCountDownUpdated(CountDown countDown)
        {
            if (this.CountDownUpdated != null)
            {
                this.CountDownUpdated(this, new ClockModelEventArgs(countDown));
            }
        }

        public event EventHandler<ClockModelEventArgs> CountDownFinished;
        void RaiseCountDownFinished(CountDown countDown)
        {
            if (this.CountDownFinished != null)
            {
                this.CountDownFinished(this, new ClockModelEventArgs(countDown));
            }
        }

        #region Constructors
        /// <summary>
        /// Update runs before Start so the Current properties hold the time at once. Because they
        /// start at zero, this first call raises each change event whose current value is not zero,
        /// and the virtual hooks run before any derived constructor body. Callers cannot receive
        /// these first events, because they cannot subscribe before the constructor returns.
        /// </summary>
        public ClockModel()
        {
            this._id = Guid.NewGuid().ToString();
            this.State = ClockState.Idle;
            Update();

            laps = new List<long>();
            countDowns = new List<CountDown>();

            Start();
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Calling Stop first disposes any running timer, so repeated Start calls never leave two
        /// timers ticking.
        /// </summary>
        public void Start()
        {
            Stop();

            timer = new System.Timers.Timer(1000);
            timer.Elapsed += handleTimerElapsed;
            timer.Start();

            this.State = ClockState.Running;
        }

        /// <summary>
        /// With no timer, this only sets State to Stopped.
        /// </summary>
        public void Stop()
        {
            if (timer != null)
            {
                timer.Elapsed -= handleTimerElapsed;
                timer.Stop();
                timer.Dispose();
                timer = null;
            }

            this.State = ClockState.Stopped;
        }

        /// <summary>
        /// Only empties the lists. Cleared countdowns are not finished, so their timers and
        /// forwarded events continue, and FinishCountDown can no longer find them by id.
        /// </summary>
        public void Set()
        {
            laps.Clear();
            countDowns.Clear();
        }

        public void SetLap()
        {
            laps.Add(DateTime.Now.Ticks);
        }
        #endregion

        #region CountDowns

        /// <summary>
        /// Uses the default one-second interval. A countdown stays in the list after it finishes;
        /// only Set removes it.
        /// </summary>
        public CountDown AddCountDown(int durationMS)
        {
            var countDown = new CountDown(durationMS);
            countDown.Updated += countDown_Updated;
            countDown.Finished += countDown_Finished;

            countDowns.Add(countDown);

            return countDown;
        }

        void countDown_Updated(object sender, EventArgs e)
        {
            var countDown = (CountDown)sender;
            this.RaiseCountDownUpdated(countDown);
        }

        void countDown_Finished(object sender, EventArgs e)
        {
            var countDown = (CountDown)sender;
            this.RaiseCountDownFinished(countDown);
        }

        /// <summary>
        /// An unknown id does nothing. A known one is finished early, so its DidComplete stays
        /// false.
        /// </summary>
        public void FinishCountDown(Guid id)
        {
            var countDown = countDowns.SingleOrDefault(c => c.GUID == id);

            if (countDown != null)
            {
                countDown.Finish();
            }
        }
        #endregion

        void handleTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Compares the second, minute and hour, in that order, with the last seen values, then
        /// always calls Tick. Example: from 10:59:59 to 11:00:00, one call raises SecondChanged,
        /// MinuteChanged and HourChanged in that order; a tick that lands in the same second as the
        /// previous one raises none of them.
        /// </summary>
        void Update()
        {
            DateTime now = DateTime.Now;

            if (now.Second != this.CurrentSecond)
            {
                this.CurrentSecond = now.Second;
                RaiseSecondChanged();
                TickSecond();
            }
            else
            {
                this.CurrentSecond = now.Second;
            }

            if (now.Minute != this.CurrentMinute)
            {
                this.CurrentMinute = now.Minute;
                RaiseMinuteChanged();
                TickMinute();
            }
            else
            {
                this.CurrentMinute = now.Minute;
            }

            if (now.Hour != this.CurrentHour)
            {
                this.CurrentHour = now.Hour;
                RaiseHourChanged();
                TickHour();
            }
            else   
            {   
                this.CurrentHour = now.Hour;   
            }
            
               Tick();
        }

        #region Clock ticks to be overridden by derived classes
        /// <summary>
        /// Called at the end of every timer tick, whether or not any value changed.
        /// </summary>
        protected virtual void Tick()
        {
        }

        protected virtual void TickHour()
        {
        }

        protected virtual void TickMinute()
        {
        }

        protected virtual void TickSecond()
        {
        }
        #endregion
    }
}
