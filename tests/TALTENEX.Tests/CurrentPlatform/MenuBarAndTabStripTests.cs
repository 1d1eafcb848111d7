/*
 * Checks two menu controls on real Android views. A menu cell rebound to a new model refreshes its
 * icon label. A tab strip keeps its selection marker in place when a tab other than the selected
 * one is switched off and on.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using Xunit;

namespace TALTENEX.Tests.CurrentPlatform
{
    public class MenuBarAndTabStripTests
    {
        static readonly Android.Content.Context Context = Android.App.Application.Context;

        [Fact]
        public void A_menu_cell_bound_again_to_a_model_with_icon_label_text_shows_that_text()
        {
            var cell = new SSMenuControlItemView(Context, Alignment.VCenter)
            {
                Model = new SSMenuControlItemModel { Title = "Nyheder", IconImageReference = new ImageReference("ic_news"), IconSize = 24 }
            };
            // UpdateIfNeeded applies the bound model. The first model has no icon label text, so
            // only the rebind sets one.
            cell.UpdateIfNeeded();

            cell.Model = new SSMenuControlItemModel { Title = "Kampe", IconImageReference = new ImageReference("ic_match"), IconSize = 24, IconLabelText = "Live" };
            cell.UpdateIfNeeded();

            // The label text is expected in capitals, with "Live" shown as "LIVE".
            Assert.Equal("LIVE", cell.IconLabel.Text);
        }

        [Fact]
        public void Enabling_a_tab_that_is_not_selected_leaves_the_marker_under_the_selected_tab()
        {
            var strip = new SSTabStrip(Context, Color.Black, Color.White, Color.Gray,
                new SSTabStripItemModel("Kampe"), new SSTabStripItemModel("Stilling"), new SSTabStripItemModel("Hold"));
            strip.Build();
            // Measuring and laying out at 300 by 48 gives three tabs of 100 each, so tab 1 starts
            // at 100. Child 1 is taken as the marker.
            strip.Measure(View.MeasureSpec.MakeMeasureSpec(300, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(48, MeasureSpecMode.Exactly));
            strip.Layout(0, 0, 300, 48);
            var marker = strip.GetChildAt(1);

            strip.SelectItem(1);
            Assert.Equal(100, ((RelativeLayout.LayoutParams)marker.LayoutParameters).LeftMargin);

            // Toggling a tab other than the selected one must not move the marker from 100.
            strip.SetItemEnabled(2, false);
            strip.SetItemEnabled(2, true);

            Assert.Equal(100, ((RelativeLayout.LayoutParams)marker.LayoutParameters).LeftMargin);
        }
    }
}
