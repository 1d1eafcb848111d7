// App-wide helpers for the UI thread.
using System.Threading;
using Android.OS;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class AppUtils
    {
        static SynchronizationContext _uiContext;

        /// <summary>
        /// The context that runs work on the main looper (the UI thread), for ObserveOn.
        /// </summary>
        public static SynchronizationContext GetSynchronizationContext()
        {
            return _uiContext ??= new MainLooperSynchronizationContext();
        }

        sealed class MainLooperSynchronizationContext : SynchronizationContext
        {
            readonly Handler _handler = new Handler(Looper.MainLooper);

            public override void Post(SendOrPostCallback d, object state)
            {
                _handler.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                d(state);
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
