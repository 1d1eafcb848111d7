// Plain Android stand-in (stubs/): a handler posts work to the main looper's queue.
using System;
using System.Linq;

namespace Android.OS
{
    public partial class Handler : Java.Lang.Object
    {
        public bool Post(Java.Lang.IRunnable r) => Post(r.Run);

        public Handler() : this(Looper.MainLooper) { }

        public Handler(Looper looper) { Looper = looper; }

        public Looper Looper { get; }

        readonly System.Collections.Generic.List<(Action Action, Action Work)> posted = new System.Collections.Generic.List<(Action, Action)>();

        public bool Post(Action action) => PostDelayed(action, 0);

        public bool PostDelayed(Action action, long delayMillis)
        {
            Action work = null;
            work = () =>
            {
                lock (posted)
                    posted.RemoveAll(x => x.Work == work);
                action();
            };
            lock (posted)
                posted.Add((action, work));
            Looper.Enqueue(work, delayMillis);
            return true;
        }

        /// <summary>Takes this handler's waiting runs of the given work off the queue.</summary>
        public void RemoveCallbacks(Action action)
        {
            lock (posted)
            {
                foreach (var item in posted.Where(x => x.Action == action).ToList())
                {
                    Looper.Remove(item.Work);
                    posted.Remove(item);
                }
            }
        }

        /// <summary>Takes this handler's waiting work off the queue (a null token: all of it).</summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            lock (posted)
            {
                foreach (var item in posted)
                    Looper.Remove(item.Work);
                posted.Clear();
            }
        }
    }
}
