// Plain Android stand-in (stubs/): a Play services task. Its source completes it; a listener added
// before completion is kept and run when it completes, one added after is run at once.
using System.Collections.Generic;

namespace Android.Gms.Tasks
{
    public abstract partial class Task : Java.Lang.Object
    {
        readonly List<IOnSuccessListener> successListeners = new List<IOnSuccessListener>();
        readonly List<IOnFailureListener> failureListeners = new List<IOnFailureListener>();

        public bool IsComplete { get; private set; }

        public bool IsSuccessful => IsComplete && Exception == null;

        public Java.Lang.Object Result { get; private set; }

        public Java.Lang.Exception Exception { get; private set; }

        /// <summary>
        /// Listeners run synchronously on the adding or completing thread here, whereas Play
        /// services posts them to the main thread.
        /// </summary>
        public virtual Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            if (!IsComplete)
                successListeners.Add(listener);
            else if (IsSuccessful)
                listener.OnSuccess(Result);
            return this;
        }

        public virtual Task AddOnFailureListener(IOnFailureListener listener)
        {
            if (!IsComplete)
                failureListeners.Add(listener);
            else if (!IsSuccessful)
                listener.OnFailure(Exception);
            return this;
        }

        internal void Complete(Java.Lang.Object result, Java.Lang.Exception exception)
        {
            if (IsComplete)
                throw new System.InvalidOperationException("Task is already complete");
            IsComplete = true;
            Result = result;
            Exception = exception;
            if (exception == null)
                successListeners.ForEach(x => x.OnSuccess(result));
            else
                failureListeners.ForEach(x => x.OnFailure(exception));
            successListeners.Clear();
            failureListeners.Clear();
        }
    }
}
