// Plain Android stand-in (stubs/): a view's property animator. Nothing draws: once asked for a
// change it waits its delay and duration in the main looper's queue, then sets the end values on
// the view and tells its listener (start, then end).
using System;
using System.Collections.Generic;

namespace Android.Views
{
    public partial class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View view;
        readonly Dictionary<string, Action> changes = new Dictionary<string, Action>();
        bool scheduled;

        internal ViewPropertyAnimator(View view) { this.view = view; }

        public long Duration { get; private set; } = 300;

        public long StartDelay { get; private set; }

        public Android.Animation.ITimeInterpolator Interpolator { get; private set; }

        Android.Animation.Animator.IAnimatorListener listener;
        Action endAction;

        ViewPropertyAnimator Change(string name, Action apply)
        {
            changes[name] = apply;
            Schedule();
            return this;
        }

        void Schedule()
        {
            if (scheduled)
                return;
            scheduled = true;
            Android.OS.Looper.MainLooper.Enqueue(() =>
                Android.OS.Looper.MainLooper.Enqueue(Run, StartDelay + Duration), 0);
        }

        /// <summary>
        /// Values jump to their end at once after the wait, and the listener gets null for the
        /// animator. Android steps the values through the interpolator over the duration and passes
        /// its animator.
        /// </summary>
        void Run()
        {
            scheduled = false;
            var l = listener;
            var end = endAction;
            endAction = null;
            l?.OnAnimationStart(null);
            foreach (var apply in changes.Values)
                apply();
            changes.Clear();
            l?.OnAnimationEnd(null);
            end?.Invoke();
        }

        public ViewPropertyAnimator Alpha(float value) => Change(nameof(Alpha), () => view.Alpha = value);

        public ViewPropertyAnimator X(float value) => Change(nameof(X), () => view.SetX(value));

        public ViewPropertyAnimator Y(float value) => Change(nameof(Y), () => view.SetY(value));

        public ViewPropertyAnimator TranslationX(float value) => Change(nameof(TranslationX), () => view.TranslationX = value);

        public ViewPropertyAnimator TranslationY(float value) => Change(nameof(TranslationY), () => view.TranslationY = value);

        public ViewPropertyAnimator ScaleX(float value) => Change(nameof(ScaleX), () => view.ScaleX = value);

        public ViewPropertyAnimator ScaleY(float value) => Change(nameof(ScaleY), () => view.ScaleY = value);

        public ViewPropertyAnimator Rotation(float value) => Change(nameof(Rotation), () => view.Rotation = value);

        public ViewPropertyAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public ViewPropertyAnimator SetStartDelay(long startDelay)
        {
            StartDelay = startDelay;
            return this;
        }

        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator)
        {
            Interpolator = interpolator;
            return this;
        }

        public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener listener)
        {
            this.listener = listener;
            return this;
        }

        public ViewPropertyAnimator WithEndAction(Action runnable)
        {
            endAction = runnable;
            Schedule();
            return this;
        }

        public void Start() => Schedule();

        /// <summary>
        /// The listener hears of no cancel here, and a run already queued still calls its start and
        /// end. Android reports the cancel to the listener.
        /// </summary>
        public void Cancel()
        {
            changes.Clear();
            endAction = null;
        }
    }
}
