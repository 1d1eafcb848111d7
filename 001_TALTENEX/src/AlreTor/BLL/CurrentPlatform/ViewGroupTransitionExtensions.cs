using System;
using Android.Transitions;
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class ViewGroupTransitionExtensions
    {
        /// <summary>Animates the next change of the scene root's children; the completion runs when the duration (milliseconds) is over.</summary>
        public static void BeginDelayedTransition(this ViewGroup sceneRoot, int durationMs, Action<Transition> completion)
        {
            if (sceneRoot == null) return;
            var transition = new AutoTransition();
            transition.SetDuration(durationMs);
            TransitionManager.BeginDelayedTransition(sceneRoot, transition);
            sceneRoot.PostDelayed(() => completion?.Invoke(transition), durationMs);
        }
    }
}
