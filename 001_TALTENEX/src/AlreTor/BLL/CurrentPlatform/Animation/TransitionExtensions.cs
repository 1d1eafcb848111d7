using Android.Transitions;
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>Animated layout changes: the next change of the scene root's children is animated.</summary>
    public static class TransitionExtensions
    {
        public static void BeginDelayedTransition(ViewGroup sceneRoot)
        {
            if (sceneRoot != null)
            {
                TransitionManager.BeginDelayedTransition(sceneRoot);
            }
        }
    }
}
