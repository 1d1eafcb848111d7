// Plain stand-in (stubs/) for AndroidX's back handling: callbacks kept in order; a back press goes to the latest enabled one, else to the fallback.
using System.Collections.Generic;

namespace AndroidX.Activity
{
    public abstract partial class OnBackPressedCallback : Java.Lang.Object
    {
        internal OnBackPressedDispatcher dispatcher;

        protected OnBackPressedCallback(bool enabled) { Enabled = enabled; }

        public bool Enabled { get; set; }

        public abstract void HandleOnBackPressed();

        public void Remove() => dispatcher?.Remove(this);
    }

    public sealed partial class OnBackPressedDispatcher : Java.Lang.Object
    {
        readonly List<OnBackPressedCallback> callbacks = new List<OnBackPressedCallback>();
        readonly System.Action fallback;

        public OnBackPressedDispatcher(System.Action fallback) { this.fallback = fallback; }

        public void AddCallback(OnBackPressedCallback onBackPressedCallback)
        {
            onBackPressedCallback.dispatcher = this;
            callbacks.Add(onBackPressedCallback);
        }

        /// <summary>
        /// The owner is ignored and the callback is added at once, unlike AndroidX, which ties it
        /// to the owner's lifecycle and removes it when the owner is destroyed.
        /// </summary>
        public void AddCallback(AndroidX.Lifecycle.ILifecycleOwner owner, OnBackPressedCallback onBackPressedCallback) => AddCallback(onBackPressedCallback);

        internal void Remove(OnBackPressedCallback callback) => callbacks.Remove(callback);

        public void OnBackPressed()
        {
            for (int i = callbacks.Count - 1; i >= 0; i--)
                if (callbacks[i].Enabled)
                {
                    callbacks[i].HandleOnBackPressed();
                    return;
                }
            fallback?.Invoke();
        }
    }
}
