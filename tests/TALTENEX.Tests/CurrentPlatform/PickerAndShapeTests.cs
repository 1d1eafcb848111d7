/*
 * Checks two platform helpers. The first is the listener for a Material date range picker, which
 * turns the picker's pair of epoch milliseconds into two DateTimes and an empty flag. The second
 * is the rounded-rectangle factory, which spreads four corner radii into a drawable's corner
 * array.
 */
using System;
using Android.Graphics;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using Xunit;

namespace TALTENEX.Tests.CurrentPlatform
{
    public class PickerAndShapeTests
    {
        [Fact]
        public void Date_range_selection_gives_the_days_and_marks_only_a_range_without_ends_as_empty()
        {
            Tuple<DateTime, DateTime, bool> chosen = null;
            var listener = new MaterialDateRangePickerOnPositiveButtonClickListener(x => chosen = x);
            // The chosen day is sent as milliseconds since the epoch at UTC midnight.
            var day = new DateTimeOffset(2024, 5, 17, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();

            // When only a start is given, the end comes back as DateTime.MinValue and the range is
            // not flagged as empty.
            listener.OnPositiveButtonClick(new AndroidX.Core.Util.Pair(new Java.Lang.Long(day), null));
            Assert.Equal((new DateTime(2024, 5, 17), DateTime.MinValue, false), (chosen.Item1, chosen.Item2, chosen.Item3));

            // When neither end is given, the third item is true.
            listener.OnPositiveButtonClick(new AndroidX.Core.Util.Pair(null, null));
            Assert.True(chosen.Item3);
        }

        [Fact]
        public void Per_corner_radii_go_clockwise_from_the_top_left()
        {
            // Radii 1, 2, 3 and 4 go to the top-left, top-right, bottom-right and bottom-left
            // corners. Each corner becomes an x and y pair, which gives the eight-value array.
            var shape = ShapeFactory.RoundedRect.CreateDrawable(Color.White, 1, 2, 3, 4);

            Assert.Equal(new float[] { 1, 1, 2, 2, 3, 3, 4, 4 }, shape.CornerRadii);
        }
    }
}
