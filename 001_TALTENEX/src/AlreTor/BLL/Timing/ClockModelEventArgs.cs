/*
 * Event data carrying the countdown that raised an update or finish; the parameterless constructor
 * leaves CountDown null.
 */
using System;

namespace AlreTor.BLL.Timing
{
    public class ClockModelEventArgs : EventArgs
    {
        public ClockModel.CountDown CountDown { get; private set; }

        public ClockModelEventArgs() { }
        public ClockModelEventArgs(ClockModel.CountDown countDown)
        {
            this.CountDown = countDown;
        }
    }
}
