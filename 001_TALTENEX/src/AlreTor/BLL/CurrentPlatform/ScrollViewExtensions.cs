/*
 * Fades a view that implements IScrollViewExtended to a target alpha over 350 ms; FadeTo only
 * forwards to FadeAlphaTo.
 */
using Android.Views;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Views;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class ScrollViewExtensions
    {
        public static void FadeAlphaTo(this IScrollViewExtended scrollView, float alphaTo)
        {
            // The implementing object must be an Android View, or this cast throws
            // InvalidCastException.
            View scrollViewAsView = (View)scrollView;

            // The callback given to AnimationListenerAdapter marks the view Visible whatever alpha
            // is targeted.
            scrollViewAsView.Animate().Alpha(alphaTo).SetDuration(350).SetListener(
                new AnimationListenerAdapter(
                    (animation) =>
                    {
                        scrollViewAsView.Visibility = ViewStates.Visible;
                    }
                )
            );
        }

        public static void FadeTo(this IScrollViewExtended v, float alphaTo)
        {
            v.FadeAlphaTo(alphaTo);
        }
    }
}
