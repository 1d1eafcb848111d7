// Plain Android stand-in (stubs/): a handler posts work to the main looper's queue.
using System;

namespace Android.OS
{
    public partial class Handler : Java.Lang.Object
    {
        public Handler() : this(Looper.MainLooper) { }

        public Handler(Looper looper) { Looper = looper; }

        public Looper Looper { get; }

        readonly System.Collections.Generic.List<Action> posted = new System.Collections.Generic.List<Action>();

        public bool Post(Action action) => PostDelayed(action, 0);

        public bool PostDelayed(Action action, long delayMillis)
        {
            Action work = null;
            work = () =>
            {
                lock (posted)
                    posted.Remove(work);
                action();
            };
            lock (posted)
                posted.Add(work);
            Looper.Enqueue(work, delayMillis);
            return true;
        }

        /// <summary>Takes this handler's waiting work off the queue (a null token: all of it).</summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            lock (posted)
            {
                foreach (var work in posted)
                    Looper.Remove(work);
                posted.Clear();
            }
        }
    }
}
