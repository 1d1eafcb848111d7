/*
 * Exercises control configurations on their own: how a button group splits buttons into rows,
 * which colors a button style falls back to, and how a filter gathers the selected tags of its tag
 * clouds.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    public class ControlConfigurationTests
    {
        [Fact]
        public void A_vertical_group_of_fixed_width_buttons_puts_MaxColumns_buttons_in_each_row()
        {
            // A local function, so each of the three buttons is its own instance with a fixed
            // width of 100.
            ButtonConfiguration B() => new ButtonConfiguration("A", () => { }).SetWidthValue(100);
            var group = new TALTENEX.Fodbold.Droid.AppUI.Controls.ButtonGroupView(Android.App.Application.Context,
                new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, global::AlreTor.BLL.Orientation.Vertical, B(), B(), B()) { MaxColumns = 2 });
            // Build creates the child views, so the rows exist only after this call.
            group.Build();

            // Rows of 2 and 1 buttons.
            Assert.Equal(2, ((Android.Views.ViewGroup)group.GetChildAt(0)).ChildCount);
        }

        [Fact]
        public void Button_style_without_a_scheme_falls_back_to_black_on_white()
        {
            // Yellow is resolved with no color scheme in place, and the test expects that to give
            // a white fill and the text color #FF1D1D1D.
            var (fill, text) = ButtonConfiguration.GetColorsFromColorStyle(ButtonConfiguration.ColorStyle.Yellow);
            Assert.True(fill.IsWhite);
            Assert.Equal("#FF1D1D1D", text.ToString());
        }

        [Fact]
        public void Filter_collects_the_selected_tags_of_all_its_clouds()
        {
            var a = new TagModel("a", true, 1);
            var b = new TagModel("b", true, 2);
            var first = new TagCloudConfiguration(a);
            var second = new TagCloudConfiguration(b);
            TagModel[] reported = null;
            // The filter gets both clouds up front, and its callback fires whenever a cloud's
            // selection changes.
            var filter = new FilterViewConfiguration(tags => reported = tags, first, second);

            first.SelectedTags = new[] { a };
            second.SelectedTags = new[] { b };

            // After both assignments, the last report holds the first cloud's tag followed by the
            // second cloud's tag, and the filter's own SelectedTags gives the same list.
            Assert.Equal(new[] { a, b }, reported);
            Assert.Equal(new[] { a, b }, filter.SelectedTags);
        }
    }
}
