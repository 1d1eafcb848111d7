using Android.Views;
using Android.Views.Animations;

namespace AlreTor.BLL.CurrentPlatform.Animation
{
    /// <summary>
    /// Grows a view from no height to its full height (Expand), or shrinks it to none (Collapse).
    /// A collapsed view is made gone at the end unless asked to stay; an expanding one is made
    /// visible first.
    /// </summary>
    public class HeightAnimation : Android.Views.Animations.Animation
    {
        public enum Mode
        {
            Expand,
            Collapse,
        }

        readonly View view;
        readonly int fullHeight;
        readonly Mode mode;
        readonly bool goneWhenCollapsed;

        public HeightAnimation(View view, int fullHeight, Mode mode, bool goneWhenCollapsed = true)
        {
            this.view = view;
            this.fullHeight = fullHeight;
            this.mode = mode;
            this.goneWhenCollapsed = goneWhenCollapsed;
            if (mode == Mode.Expand)
            {
                SetHeight(0);
                view.Visibility = ViewStates.Visible;
            }
        }

        protected override void ApplyTransformation(float interpolatedTime, Transformation t)
        {
            var fraction = mode == Mode.Expand ? interpolatedTime : 1f - interpolatedTime;
            if (mode == Mode.Expand && interpolatedTime >= 1f)
                SetHeight(ViewGroup.LayoutParams.WrapContent);
            else
                SetHeight((int)(fullHeight * fraction));
            if (mode == Mode.Collapse && interpolatedTime >= 1f && goneWhenCollapsed)
                view.Visibility = ViewStates.Gone;
        }

        public override bool WillChangeBounds() => true;

        void SetHeight(int height)
        {
            var lp = view.LayoutParameters ?? new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, height);
            lp.Height = height;
            view.LayoutParameters = lp;
        }
    }
}
