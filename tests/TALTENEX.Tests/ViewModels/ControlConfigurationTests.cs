/*
 * Checks control configurations. A button colour style with no scheme falls back to white fill and
 * near-black text. A filter view collects the selected tags of all its tag clouds and reports them
 * whenever any cloud's selection changes.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    public class ControlConfigurationTests
    {
        [Fact]
        public void Button_style_without_a_scheme_falls_back_to_black_on_white()
        {
            // Yellow has no scheme of its own here, so the fallback colours are expected.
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
            // The filter is given the report callback and its clouds in order, and that order
            // decides the order of the collected tags.
            var filter = new FilterViewConfiguration(tags => reported = tags, first, second);

            // Each selection change is reported, and the last report holds a from the first cloud
            // followed by b from the second.
            first.SelectedTags = new[] { a };
            second.SelectedTags = new[] { b };

            Assert.Equal(new[] { a, b }, reported);
            Assert.Equal(new[] { a, b }, filter.SelectedTags);
        }
    }
}
