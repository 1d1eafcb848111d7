/*
 * Creates TagCloudView instances and adds them to a LinearLayout. The shorter Add overloads
 * forward to the five-argument Add, using a side margin of 0 and a null tag source when those
 * arguments are left out. Create picks the TagCloudView constructor depending on whether a tag
 * source is given.
 */
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Chip;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    public static class TagCloudFactory
    {
        /// <summary>
        /// This overload passes a null tag source straight to the three-argument constructor, while
        /// the overload below uses the two-argument constructor for a null source.
        /// </summary>
        public static TagCloudView Create(Context context, TagCloudConfiguration configuration) { return new TagCloudView(context, configuration, null); }
        public static TagCloudView Create(Context context, TagCloudConfiguration configuration, SSChipViewSource tagSource) { return tagSource != null ? new TagCloudView(context, configuration, tagSource) : new TagCloudView(context, configuration); }
        
        public static TagCloudView Add(Context context, LinearLayout to, TagCloudConfiguration configuration) { return Add(context, to, configuration, 0, null); }
        public static TagCloudView Add(Context context, LinearLayout to, TagCloudConfiguration configuration, SSChipViewSource tagSource) { return Add(context, to, configuration, 0, tagSource); }
        public static TagCloudView Add(Context context, LinearLayout to, TagCloudConfiguration configuration, int sideMargin)
        {
            return Add(context, to, configuration, sideMargin, null);
        }
        /// <summary>
        /// The view is sized to wrap its content, gets equal left and right margins of sideMargin,
        /// and is only built after it has been added to the parent.
        /// </summary>
        public static TagCloudView Add(Context context, LinearLayout to, TagCloudConfiguration configuration, int sideMargin, SSChipViewSource tagSource)
        {
            var tags = Create(context, configuration, tagSource);
            to.AddView(tags);
            tags.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent, new Margins(sideMargin, 0, sideMargin, 0));
            tags.Build();
            return tags;
        }
    }
}
