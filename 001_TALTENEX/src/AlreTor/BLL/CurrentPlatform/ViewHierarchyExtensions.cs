using Android.Transitions;
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>Small helpers for views in a hierarchy.</summary>
    public static class ViewHierarchyExtensions
    {
        /// <summary>Takes the view out of its parent, if it has one.</summary>
        public static void RemoveFromParent(this View view)
        {
            (view?.Parent as ViewGroup)?.RemoveView(view);
        }

        /// <summary>The next change of the scene root's children is animated over the duration (milliseconds).</summary>
        public static void BeginDelayedTransition(this ViewGroup sceneRoot, int durationMs)
        {
            if (sceneRoot != null)
            {
                var transition = new AutoTransition();
                transition.SetDuration(durationMs);
                TransitionManager.BeginDelayedTransition(sceneRoot, transition);
            }
        }
    }
}
