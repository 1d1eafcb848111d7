/*
 * Checks the spannable text helpers. Pieces appended to a builder keep their spans over their own
 * character range. Text-size spans are relative to a base style. A new line added to a text view
 * leaves its text size as it was.
 */
using Android.Graphics;
using Android.Text.Style;
using AlreTor.BLL.CurrentPlatform.Text;
using AlreTor.BLL.CurrentPlatform.Views;
using Xunit;

namespace TALTENEX.Tests.CurrentPlatform
{
    public class SpannableTextTests
    {
        [Fact]
        public void Built_text_holds_each_piece_with_its_spans_over_its_own_range()
        {
            var bold = new StyleSpan(TypefaceStyle.Bold);
            var colour = new ForegroundColorSpan(Color.Red);

            var text = new SpannableTextBuilder()
                .Append("Kamp: ")
                .Append("FCK", bold, colour)
                .AppendNewLine()
                .Append("Brøndby")
                .Build();

            Assert.Equal("Kamp: FCK\nBrøndby", text.ToString());
            // "Kamp: " is 6 characters, so "FCK" covers 6 to 9 with an exclusive end, and both
            // spans share that range.
            Assert.Equal((6, 9), (text.GetSpanStart(bold), text.GetSpanEnd(bold)));
            Assert.Equal((6, 9), (text.GetSpanStart(colour), text.GetSpanEnd(colour)));
        }

        [Fact]
        public void Text_size_is_relative_to_the_base_style_and_stays_whole_without_one()
        {
            var builder = new SpannableTextBuilder();
            // With no base style the size change is 1. With a base of 14, the size 21 gives 21 /
            // 14 = 1.5.
            Assert.Equal(1f, builder.GetTextSizeSpan(21f).SizeChange);

            builder.BaseSpannableTextStyleSettings = new TextStyleSettings { SizeRaw = 14f };
            Assert.Equal(1.5f, builder.GetTextSizeSpan(21f).SizeChange);
        }

        [Fact]
        public void A_new_line_first_on_a_text_view_keeps_its_text_size()
        {
            var label = new SSTextView(Android.App.Application.Context);
            label.SetTextSize(14f);
            var size = label.TextSize;

            label.AddAttributedNewLine();

            // The sizes are floats, so they are compared within 0.01.
            Assert.Equal(size, label.TextSize, 0.01f);
        }
    }
}
