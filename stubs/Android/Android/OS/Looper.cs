// Plain Android stand-in (stubs/): the main looper's queue of UI work. Nothing runs it by itself:
// the host runs the queued work whose time has come.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public sealed partial class Looper : Java.Lang.Object
    {
        /// <summary>The one thread here is the main one.</summary>
        public static Looper MyLooper() => MainLooper;

        readonly List<(long Due, Action Work)> queue = new List<(long, Action)>();

        public static Looper MainLooper { get; } = new Looper();

        System.Threading.Thread thread;

        /// <summary>
        /// Makes the calling thread the main one, as the device's process start does: work posted from
        /// other threads (await continuations included) then waits in the queue for it.
        /// </summary>
        public static void PrepareMainLooper()
        {
            MainLooper.thread = System.Threading.Thread.CurrentThread;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext());
        }

        /// <summary>Whether the calling thread is this looper's (any thread, before one is prepared).</summary>
        public bool IsCurrentThread => thread == null || thread == System.Threading.Thread.CurrentThread;

        public System.Threading.Thread Thread => thread;

        internal void Enqueue(Action work, long delayMillis)
        {
            lock (queue)
                queue.Add((System.Environment.TickCount64 + Math.Max(0, delayMillis), work));
        }

        /// <summary>
        /// Runs, in time order, the queued work whose time has come; work posted meanwhile waits
        /// for the next call. Returns how many ran.
        /// </summary>
        internal void Remove(Action work)
        {
            lock (queue)
                queue.RemoveAll(x => x.Work == work);
        }

        public int RunQueued()
        {
            List<(long Due, Action Work)> due;
            lock (queue)
            {
                var now = System.Environment.TickCount64;
                due = queue.Where(x => x.Due <= now).OrderBy(x => x.Due).ToList();
                foreach (var item in due)
                    queue.Remove(item);
            }
            foreach (var item in due)
                item.Work();
            return due.Count;
        }
    }

    /// <summary>Posts to the main looper's queue: the main thread's context on the device.</summary>
    public sealed partial class LooperSynchronizationContext : System.Threading.SynchronizationContext
    {
        public override void Post(System.Threading.SendOrPostCallback d, object state)
            => Looper.MainLooper.Enqueue(() => d(state), 0);

        public override System.Threading.SynchronizationContext CreateCopy() => this;
    }
}
