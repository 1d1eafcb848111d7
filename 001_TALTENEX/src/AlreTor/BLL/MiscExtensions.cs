using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text;
using System.Threading;

namespace AlreTor.BLL
{
    public static class MiscExtensions
    {
        /// <summary>Appends the formatted text and then a line break.</summary>
        public static StringBuilder AppendLineWithFormat(this StringBuilder sb, string format, params object[] args) =>
            sb.AppendFormat(format, args).AppendLine();

        /// <summary>true or false, each half of the time.</summary>
        public static bool NextBoolean(this Random random) => random.Next(2) == 1;

        /// <summary>
        /// Delivers the values on the thread that set up the pipeline: its synchronization context
        /// where it has one (the UI thread), else the current-thread scheduler.
        /// </summary>
        public static IObservable<T> ObserveOnCurrentThread<T>(this IObservable<T> source)
        {
            var context = SynchronizationContext.Current;
            return context != null ? source.ObserveOn(context) : source.ObserveOn(CurrentThreadScheduler.Instance);
        }
    }
}
