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
            cell.UpdateIfNeeded();

            cell.Model = new SSMenuControlItemModel { Title = "Kampe", IconImageReference = new ImageReference("ic_match"), IconSize = 24, IconLabelText = "Live" };
            cell.UpdateIfNeeded();

            Assert.Equal("LIVE", cell.IconLabel.Text);
        }
    }
}
