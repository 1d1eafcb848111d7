// Delayed layout transitions with an overshoot curve and a given duration for the card screens.
using System;
using Android.Transitions;
using Android.Views;
using Android.Views.Animations;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    public static class OvershootTransitionExtensions
    {
        /// <summary>
        /// ChangeBounds animates the size and position changes made under sceneRoot after this
        /// call, on the next layout pass. The overshoot interpolator makes each view pass its end
        /// point and settle back. The duration is in milliseconds.
        /// </summary>
        public static void BeginDelayedOvershootTransition(this ViewGroup sceneRoot, long duration, Action<Transition>? onEnd = null)
        {
            var transition = new ChangeBounds();
            transition.SetDuration(duration);
            transition.SetInterpolator(new OvershootInterpolator());
            if (onEnd != null)
            {
                transition.AddListener(new EndListener(onEnd));
            }
            TransitionManager.BeginDelayedTransition(sceneRoot, transition);
        }

        /// <summary>
        /// Forwards only the end callback; start, cancel, pause and resume are ignored, so onEnd
        /// does not run for a cancelled transition.
        /// </summary>
        private sealed class EndListener : Java.Lang.Object, Transition.ITransitionListener
        {
            private readonly Action<Transition> _onEnd;

            public EndListener(Action<Transition> onEnd) => _onEnd = onEnd;

            public void OnTransitionEnd(Transition transition) => _onEnd(transition);
            public void OnTransitionStart(Transition transition) { }
            public void OnTransitionCancel(Transition transition) { }
            public void OnTransitionPause(Transition transition) { }
            public void OnTransitionResume(Transition transition) { }
        }
    }
}
