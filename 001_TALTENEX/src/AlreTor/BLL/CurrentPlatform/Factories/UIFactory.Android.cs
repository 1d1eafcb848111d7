/*
 * Base for view factories that picks the layout-params class from the generic argument.
 * GetLayoutParams builds Frame, Relative or Linear params and puts x and y into the left and top
 * margins. For any other type it returns null.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Factories
{
    public abstract class UIFactory<TLayoutParams>
    {
        /// <summary>
        /// A value of -1 means no weight. Any other value that a subclass sets becomes the
        /// LinearLayout weight.
        /// </summary>
        protected float linearWeight = -1;


        protected ViewGroup.LayoutParams GetLayoutParams(int x, int y, int width, int height)
        {
            ViewGroup.LayoutParams param = null;
            if (typeof(TLayoutParams) == typeof(FrameLayout.LayoutParams))
            {
                param = new FrameLayout.LayoutParams(width, height);
                (param as FrameLayout.LayoutParams).SetMargins(x, y, 0, 0);

            }
            else if (typeof(TLayoutParams) == typeof(RelativeLayout.LayoutParams))
            {
                param = new RelativeLayout.LayoutParams(width, height);
                (param as RelativeLayout.LayoutParams).SetMargins(x, y, 0, 0);

            }
            else if (typeof(TLayoutParams) == typeof(LinearLayout.LayoutParams))
            {
                // For example, a weight of 1 with width 0 gives the view a share of the leftover
                // space in its LinearLayout.
                if (linearWeight == -1)
                {
                    param = new LinearLayout.LayoutParams(width, height);
                }
                else
                {
                    param = new LinearLayout.LayoutParams(width, height, linearWeight);
                }

                (param as LinearLayout.LayoutParams).SetMargins(x, y, 0, 0);
            }
            // The right and bottom margins are always zero.
            return param;
        }
    }
}
