// Plain Android stand-in (stubs/): view transitions. Nothing animates: a transition's changes
// apply at once, and its listeners hear of its start at once and of its end after its duration,
// through the main looper.
using System.Collections.Generic;

namespace Android.Transitions
{
    public abstract partial class Transition : Java.Lang.Object
    {
        internal readonly List<ITransitionListener> listeners = new List<ITransitionListener>();

        /// <summary>
        /// Starts at 300 ms here; an Android transition's duration is -1, meaning unset, until
        /// SetDuration is called.
        /// </summary>
        public long Duration { get; private set; } = 300;

        public Android.Animation.ITimeInterpolator Interpolator { get; private set; }

        public virtual Transition SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public virtual Transition SetInterpolator(Android.Animation.ITimeInterpolator interpolator)
        {
            Interpolator = interpolator;
            return this;
        }

        public virtual Transition AddListener(ITransitionListener listener)
        {
            listeners.Add(listener);
            return this;
        }

        public partial interface ITransitionListener
        {
            void OnTransitionStart(Transition transition);
            void OnTransitionEnd(Transition transition);
            void OnTransitionCancel(Transition transition);
            void OnTransitionPause(Transition transition);
            void OnTransitionResume(Transition transition);
        }
    }

    public partial class TransitionSet : Transition { }

    public partial class AutoTransition : TransitionSet { }

    public partial class ChangeBounds : Transition { }

    public static partial class TransitionManager
    {
        public static void BeginDelayedTransition(Android.Views.ViewGroup sceneRoot) => BeginDelayedTransition(sceneRoot, new AutoTransition());

        public static void BeginDelayedTransition(Android.Views.ViewGroup sceneRoot, Transition transition)
        {
            transition ??= new AutoTransition();
            foreach (var listener in transition.listeners.ToArray())
                listener.OnTransitionStart(transition);
            new Android.OS.Handler(Android.OS.Looper.MainLooper).PostDelayed(() =>
            {
                foreach (var listener in transition.listeners.ToArray())
                    listener.OnTransitionEnd(transition);
            }, transition.Duration);
        }
    }
}
