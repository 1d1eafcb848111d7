using System;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform.Factories;
using API = Android.Widget;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class LinearLayoutExtensions
    {
        public static void SetText(this API.LinearLayout layout, String text)
        {
            // A null layout is ignored here; GetText below has no such check.
            if( layout == null ) return;
            for(int i = 0; i < layout.ChildCount; i++)
            {
                // Every direct TextView child gets the text; deeper nested TextViews are not
                // touched.
                if( layout.GetChildAt(i) is API.TextView )
                {
                    (layout.GetChildAt(i) as API.TextView).Text = text;
                }
            }
        }
        public static String GetText(this API.LinearLayout layout)
        {
            // Returns the text of the first direct TextView child only; an empty string if there
            // is none.
            for (int i = 0; i < layout.ChildCount; i++)
            {
                if (layout.GetChildAt(i) is API.TextView)
                {
                    return (layout.GetChildAt(i) as API.TextView).Text;
                }
            }
            return string.Empty;
        }

        public static void SetSpacing(this API.LinearLayout layout, int spacing)
        {
            SetSpacing(layout, spacing, API.ShowDividers.Middle);
        }

        /// <param name="layout">Binding Layout</param>
        /// <param name="spacing">Dp OR Px Spacing: In Dp.</param>
        public static void SetSpacing(this API.LinearLayout layout, int spacing, API.ShowDividers dividers)
        {
            // The spacing is drawn as a divider drawable between children; zero or negative turns
            // dividers off.
            if (spacing > 0)
            {
                layout.ShowDividers = dividers;
                layout.SetDividerDrawable(ShapeFactory.Divider.CreateDrawable(spacing));
            }
            else
                layout.ShowDividers = 0;
        }

        public static API.LinearLayout SetOrientation(this API.LinearLayout ll, API.Orientation orientation)
        {
            ll.Orientation = orientation;
            return ll;
        }

        /// <summary>
        /// Adds an emtpy view as a frame to the linear layout ( with the desired size )
        /// </summary>
        /// <param name="sv">Stackview to add to</param>
        /// <param name="size">Desired size</param>
        public static API.FrameLayout AddSpacerView(this API.LinearLayout sv, int size)
        {
            API.FrameLayout spacer = new API.FrameLayout(sv.Context);
            // The tag marks the view as a spacer made by these helpers.
            spacer.Tag = "stacked_spacer";
            sv.AddView(spacer);
            // The view is added before its parameters are set; a square of the given size is used
            // whatever the orientation.
            spacer.SetLinearLayoutParameters(size, size);
            return spacer;
        }
        /// <summary>
        /// Adds an emtpy view as a frame to the linear layout (both size and color)
        /// </summary>
        /// <param name="sv">Stackview to add to</param>
        /// <param name="size">Desired size</param>
        public static API.FrameLayout AddSpacerView(this API.LinearLayout sv, int size, Android.Graphics.Color color)
        {
            API.FrameLayout spacer = new API.FrameLayout(sv.Context);
            spacer.Tag = "stacked_spacer";
            spacer.SetBackgroundColor(color);
            sv.AddView(spacer);

            // The spacer takes the given size along the stacking axis and fills the cross axis.
            if (sv.Orientation == Android.Widget.Orientation.Horizontal)
            {
                spacer.SetLinearLayoutParameters(size, LP.MatchParent);
            }
            else
            {
                spacer.SetLinearLayoutParameters(LP.MatchParent, size);
            }

            return spacer;
        }

        /// <summary>
        /// Adds a view where the width is match_parent and the height is whatever that fills out the remaining space
        /// </summary>
        /// <param name="v">Stackview to add to</param>
        /// <param name="color">Color of the filler</param>
        public static API.FrameLayout AddFiller(this API.LinearLayout v, Android.Graphics.Color color)
        {
            API.FrameLayout filler = new API.FrameLayout(v.Context);
            filler.SetBackgroundColor(color);
            // Zero size along the stacking axis with weight 1 makes the filler take up the
            // remaining space.
            filler.SetLinearLayoutParameters(v.Orientation == Android.Widget.Orientation.Vertical ? LP.MatchParent : 0, 
                                             v.Orientation == Android.Widget.Orientation.Vertical ? 0 : LP.MatchParent,
                                             weight: 1f);
            v.Add(filler);
            return filler;
        }

        /// <summary>
        /// Removes all subviews inside the existing stackview
        /// </summary>
        public static void RemoveAllStackedSubviews(this API.LinearLayout v)
        {
            v.RemoveAllViews();
        }

        /// <summary>
        /// Removes all subviews inside the existing stackview
        /// </summary>
        /// <param name="v">Stackview</param>
        /// <param name="dispose">Whether or not to dispose the removed stacked subviews</param>
        public static void RemoveAllStackedSubviews(this API.LinearLayout v, bool dispose)
        {
            if( dispose )
            {
                // The children are copied before removal so they can still be disposed after they
                // are detached.
                Android.Views.View[] subviews = v.Children().ToArray();
                v.RemoveAllViews();
                subviews.ForEach(x => x.Dispose());
            }
            else
                v.RemoveAllViews();
        }

        public static void RemoveAllStackedSubviews(this API.LinearLayout v, out Android.Views.View[] removedViews)
        {
            // The children are handed back to the caller, who then owns them; they are not
            // disposed here.
            removedViews = v.Children().ToArray();
            v.RemoveAllViews();
        }
    }
}
