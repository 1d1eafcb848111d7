/*
 * Serves as the base for RelativeLayout-derived controls: it records the size Android reports and
 * builds layout parameters for a chosen parent layout type. The generic argument TLayoutParams
 * selects which LayoutParams class the GetLayoutParams overloads create. It is compared by exact
 * type, so any type other than the four handled ones makes the base overload return null. The
 * overloads that take a position or margins all start from the two-argument overload and then
 * adjust the result per type.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>
    /// TLayoutParams is never instantiated; it is only used as a type tag checked with typeof.
    /// </summary>
    public abstract class UIControl<TLayoutParams> : RelativeLayout
    {
       
        /// <summary>
        /// Both values are refreshed in OnSizeChanged and stay at their default Size until the
        /// first size change is reported.
        /// </summary>
        public Size ActualSize { get; private set; }
        public Size ActualOldSize { get; private set; }

        /// <summary>
        /// -1 is a sentinel meaning no weight. Any other value is passed as the LinearLayout
        /// weight; for example, 1 lets the child share leftover space.
        /// </summary>
        protected float linearWeight = -1;

        protected UIControl(Context context) : base(context) { }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            // Sizes are in pixels as reported by Android. On the first layout after the view is
            // added, the old size is 0 by 0.
            base.OnSizeChanged(w, h, oldw, oldh);

            ActualSize = new Size(w, h);
            ActualOldSize = new Size(oldw, oldh);
        }

        #region "Layout Parameters"
        protected ViewGroup.LayoutParams GetLayoutParams(int width, int height)
        {
            ViewGroup.LayoutParams layoutParams = null;
            // Uses exact type matches, so a subclass of one of these LayoutParams types falls
            // through and leaves the result null.
            if (typeof(TLayoutParams) == typeof(RelativeLayout.LayoutParams))
            {
                layoutParams = new RelativeLayout.LayoutParams(width, height);
            }
            else if (typeof(TLayoutParams) == typeof(LinearLayout.LayoutParams))
            {
                // Uses the three-argument constructor only when a weight other than -1 has been
                // set.
                layoutParams = (linearWeight == -1 ? new LinearLayout.LayoutParams(width, height) : new LinearLayout.LayoutParams(width, height, linearWeight));
            }
            else if (typeof(TLayoutParams) == typeof(FrameLayout.LayoutParams))
            {
                layoutParams = new FrameLayout.LayoutParams(width, height);
            }
            else if (typeof(TLayoutParams) == typeof(ConstraintLayout.LayoutParams))
            {
                layoutParams = new ConstraintLayout.LayoutParams(width, height);
            }

            return layoutParams;
        }

        /// <summary>
        /// x and y become the left and top margins, while the right and bottom margins stay 0.
        /// </summary>
        protected ViewGroup.LayoutParams GetLayoutParams(int x, int y, int width, int height)
        {
            ViewGroup.LayoutParams layoutParams = GetLayoutParams(width, height);

            if (typeof(TLayoutParams) == typeof(RelativeLayout.LayoutParams))
            {
                (layoutParams as RelativeLayout.LayoutParams).SetMargins(x, y, 0, 0);
            }
            else if (typeof(TLayoutParams) == typeof(LinearLayout.LayoutParams))
            {
                (layoutParams as LinearLayout.LayoutParams).SetMargins(x, y, 0, 0);
            }
            else if (typeof(TLayoutParams) == typeof(FrameLayout.LayoutParams))
            {
                layoutParams = new FrameLayout.LayoutParams(width, height);
            }
            else if (typeof(TLayoutParams) == typeof(ConstraintLayout.LayoutParams))
            {
                layoutParams = new ConstraintLayout.LayoutParams(width, height);
            }

            return layoutParams;
        }

        /// <summary>
        /// Margins are given per side. For example, 8, 0, 8, 0 adds horizontal spacing only.
        /// </summary>
        protected ViewGroup.LayoutParams GetLayoutParams(int width, int height, int leftMargin, int topMargin, int rightMargin, int bottomMargin)
        {
            ViewGroup.LayoutParams layoutParams = GetLayoutParams(width, height);

            if (typeof(TLayoutParams) == typeof(RelativeLayout.LayoutParams))
            {
                (layoutParams as RelativeLayout.LayoutParams).SetMargins(leftMargin, topMargin, rightMargin, bottomMargin);
            }
            else if (typeof(TLayoutParams) == typeof(LinearLayout.LayoutParams))
            {
                (layoutParams as LinearLayout.LayoutParams).SetMargins(leftMargin, topMargin, rightMargin, bottomMargin);
            }
            else if (typeof(TLayoutParams) == typeof(FrameLayout.LayoutParams))
            {
                layoutParams = new FrameLayout.LayoutParams(width, height);
            }
            else if (typeof(TLayoutParams) == typeof(ConstraintLayout.LayoutParams))
            {
                layoutParams = new ConstraintLayout.LayoutParams(width, height);
            }

            return layoutParams;
        }

        /// <summary>
        /// Applies the same margin value to all four sides.
        /// </summary>
        protected ViewGroup.LayoutParams GetLayoutParams(int width, int height, int margins)
        {
            ViewGroup.LayoutParams layoutParams = GetLayoutParams(width, height);

            if (typeof(TLayoutParams) == typeof(RelativeLayout.LayoutParams))
            {
                (layoutParams as RelativeLayout.LayoutParams).SetMargins(margins, margins, margins, margins);
            }
            else if (typeof(TLayoutParams) == typeof(LinearLayout.LayoutParams))
            {
                (layoutParams as LinearLayout.LayoutParams).SetMargins(margins, margins, margins, margins);
            }
            else if (typeof(TLayoutParams) == typeof(FrameLayout.LayoutParams))
            {
                layoutParams = new FrameLayout.LayoutParams(width, height);
            }
            else if (typeof(TLayoutParams) == typeof(ConstraintLayout.LayoutParams))
            {
                layoutParams = new ConstraintLayout.LayoutParams(width, height);
            }

            return layoutParams;
        }
        #endregion
    }

}
