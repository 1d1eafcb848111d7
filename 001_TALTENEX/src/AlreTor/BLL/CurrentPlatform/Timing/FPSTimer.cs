/*
 * Paces a loop to a target frame rate. A running balance tracks how far the loop is ahead of or
 * behind schedule, and each Wait call either sleeps off the lead or reports that the loop is
 * behind.
 */
using Java.Lang;

namespace AlreTor.BLL.CurrentPlatform.Timing
{
    public class FPSTimer
    {
        private int mFPS;
        private double mSecPerFrame;
        /// <summary>
        /// The schedule balance in seconds: negative means ahead of schedule, positive means
        /// behind.
        /// </summary>
        private double mSecTiming;
        private long mCur;

        public FPSTimer(int fps)
        {
            mFPS = fps;
            Reset();
        }

        public void Reset()
        {
            mSecPerFrame = 1.0/mFPS;
            mCur = Java.Lang.JavaSystem.CurrentTimeMillis();
            mSecTiming = 0.0;
        }
         
        public bool Wait()
        {
            // mCur is taken before any sleep, so time spent sleeping is counted in the next call's
            // elapsed time.
            long prev = Java.Lang.JavaSystem.CurrentTimeMillis();
            long elapsed = prev - mCur;
            mCur = prev;
            // Example at 30 fps, with a 0.0333 s budget: after 20 ms the balance is -0.0133, so
            // the call sleeps about 13 ms.
            mSecTiming += elapsed/1000.0;
            mSecTiming -= mSecPerFrame;
            
            if (mSecTiming > 0.0)
            {
                // More than one frame behind: the debt is dropped with Reset and the method
                // returns true. Less than one frame behind: it returns false without sleeping.
                if (mSecTiming > mSecPerFrame)
                {
                    Reset();
                    return true;
                }

                return false;
            }

            try
            {
                // The sleep time is cut to whole milliseconds. An interrupt is ignored and the
                // method still returns true.
                Thread.Sleep((int)(-mSecTiming * 1000.0));
            }
            catch (InterruptedException)
            {
            }

            return true;
        }
    }
}
