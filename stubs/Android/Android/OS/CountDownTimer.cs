// Plain Android stand-in (stubs/): a countdown posts its ticks and its finish to the main looper's queue.
namespace Android.OS
{
    public abstract partial class CountDownTimer : Java.Lang.Object
    {
        readonly long millisInFuture;
        readonly long countDownInterval;
        long run;

        protected CountDownTimer(long millisInFuture, long countDownInterval)
        {
            this.millisInFuture = millisInFuture;
            this.countDownInterval = countDownInterval;
        }

        public abstract void OnFinish();

        public abstract void OnTick(long millisUntilFinished);

        public CountDownTimer Start()
        {
            var token = ++run;
            if (millisInFuture <= 0)
            {
                // Finish is queued here rather than called inside Start, while Android calls
                // OnFinish at once.
                Looper.MainLooper.Enqueue(() => { if (token == run) OnFinish(); }, 0);
                return this;
            }
            Looper.MainLooper.Enqueue(() => { if (token == run) OnTick(millisInFuture); }, 0);
            for (long t = countDownInterval; countDownInterval > 0 && t < millisInFuture; t += countDownInterval)
            {
                var left = millisInFuture - t;
                Looper.MainLooper.Enqueue(() => { if (token == run) OnTick(left); }, t);
            }
            Looper.MainLooper.Enqueue(() => { if (token == run) OnFinish(); }, millisInFuture);
            return this;
        }

        public void Cancel() => run++;
    }
}
