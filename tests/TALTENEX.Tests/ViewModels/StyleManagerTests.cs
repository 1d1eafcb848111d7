/*
 * Checks style manager colours. Status colours follow the status style, with grey for neutral.
 * Button scheme colours keep their exact channel values when read from the Android layer.
 */
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using Xunit;

namespace TALTENEX.Tests.ViewModels
{
    public class StyleManagerTests
    {
        [Fact]
        public void Status_colour_follows_the_status_and_falls_back_to_neutral_grey()
        {
            Assert.Equal("#FF4C9D2F", StyleManager.AppColor.Status.FromStatus(StatusStyle.Success).ToString());
            Assert.Equal("#FFC90B0E", StyleManager.AppColor.Status.FromStatus(StatusStyle.Failure).ToString());
            // Neutral gives the grey expected as the fallback.
            Assert.Equal("#FF565656", StyleManager.AppColor.Status.FromStatus(StatusStyle.Neutral).ToString());
        }

        [Fact]
        public void Button_scheme_reaches_the_android_layer_as_its_palette_colours()
        {
            var fill = StyleManager.AppColor.Button.Primary.Color;
            // The primary button fill is fully opaque, with channel values 253, 0 and 0.
            Assert.Equal((253, 0, 0, 255), (fill.R, fill.G, fill.B, fill.A));
            Assert.Equal(255, StyleManager.AppColor.Button.Primary.TextColor.R);
            // The RedGhost fill has alpha 0, so it is fully transparent.
            Assert.Equal(0, StyleManager.AppColor.Button.RedGhost.Color.A);
        }
    }
}
