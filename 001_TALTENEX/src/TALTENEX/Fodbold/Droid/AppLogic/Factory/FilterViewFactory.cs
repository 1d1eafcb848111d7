/*
 * Creates FilterView controls from a FilterViewConfiguration and appends them to a LinearLayout,
 * calling Build only after the view has been added to its parent.
 */
using Android.Content;
using Android.Util;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    public static class FilterViewFactory
    {

        public static FilterView Create(Context context, FilterViewConfiguration configuration)
        {
            var filterView = new FilterView(context, configuration);

            return filterView;
        }
        
        public static FilterView Add(Context context, Android.Widget.LinearLayout to, FilterViewConfiguration configuration)
        {
            return Add(context, to, configuration, 0);
        }

        public static FilterView Add(Context context, Android.Widget.LinearLayout to, FilterViewConfiguration configuration, int sideMargin)
        {
            var filterView = Create(context, configuration);

            // AddView appends to the end of the parent's children, so filters appear in the order
            // the calls are made.
            to.AddView(filterView);
            filterView.Build();
          
            return filterView;
        }
    }
}
