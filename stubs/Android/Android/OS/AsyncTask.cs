// Plain Android stand-in (stubs/): android.os.AsyncTask, work to run off the UI thread.
using System;
using Android.Runtime;

namespace Android.OS
{
    public abstract partial class AsyncTask : Java.Lang.Object
    {
        protected AsyncTask() { }

        protected AsyncTask(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected abstract Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params);
    }
}
