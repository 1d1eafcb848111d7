/*
 * Checks how ColorInfo reads and derives colours. Hex is accepted with or without a hash. Eight
 * digits are read alpha first: 80 gives 128/255. Blank input gives null, and five digits throw
 * FormatException. A single component of 70 gives gray, white text is chosen on that gray and
 * black on yellow, and FromColorInfo with alpha 0 gives a transparent colour.
 */
using AlreTor.BLL.Drawing;
using Xunit;

namespace TALTENEX.Tests.AlreTor
{
    public class ColorInfoTests
    {
        [Fact]
        public void FromColorString_reads_hex_with_or_without_hash_and_alpha_first()
        {
            var c = ColorInfo.FromColorString("#FFC10E");
            Assert.Equal((255, 193, 14, 1f), (c.R, c.G, c.B, c.A));

            var half = ColorInfo.FromColorString("80000000");
            Assert.True(half.IsBlack);
            Assert.Equal(128 / 255f, half.A, 3);
        }

        [Fact]
        public void FromColorString_of_blank_is_null_and_of_garbage_throws()
        {
            Assert.Null(ColorInfo.FromColorString(" "));
            Assert.Throws<System.FormatException>(() => ColorInfo.FromColorString("#12345"));
        }

        [Fact]
        public void Components_give_the_colour_and_its_readable_text_colour()
        {
            var gray = new ColorInfo(70);
            Assert.Equal(new[] { 70, 70, 70 }, gray.GetRGB());
            Assert.True(gray.PreferredTextColor.IsWhite);
            Assert.True(ColorInfo.FromRGB(255, 193, 14).PreferredTextColor.IsBlack);
            Assert.True(ColorInfo.FromColorInfo(gray, 0f).IsTransparent);
        }
    }
}
