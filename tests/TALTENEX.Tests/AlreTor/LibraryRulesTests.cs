/*
 * Pins down small library rules by example: service date strings, stacked chart percentages, the
 * static Global app state with its save and restore, number rounding, clamping and file-size text,
 * and the in-place boolean flip. Each test builds its inputs inline and asserts exact outputs, so
 * the values act as a specification. The Global test changes shared static state and sets
 * AppVersion back to null at its end.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Charts;
using Xunit;
using Version = AlreTor.BLL.Sys.Version;

namespace TALTENEX.Tests.AlreTor
{
    public class LibraryRulesTests
    {
        [Fact]
        public void Service_dates_parse_year_or_day_first_and_anything_else_is_undefined()
        {
            // The year-first form here and the day-first form below must both give 5 March 2024 at
            // 10:00.
            Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), "2024-03-05T10:00:00".ToDateTimeFromISO8601ExtendedDateString());
            Assert.Equal(new DateTime(2024, 3, 5, 10, 0, 0), "05-03-2024 10:00:00".ToDateTimeFromISO8601ExtendedDateString());
            // Text in neither layout gives the undefined value, and the call must not throw.
            Assert.True("5 March".ToDateTimeFromISO8601ExtendedDateString().IsUndefined());
        }

        [Fact]
        public void Stacked_chart_raises_small_points_to_the_minimum_and_ends_at_100()
        {
            // With a 5 percent floor on a scale of 100, the value 2 is raised to 5. The other 95
            // is split by the 49:49 ratio into 47.5 each.
            var stack = new SSChartDataPointCollection()
                .SetScale(100)
                .SetMinStackedPercentage(5)
                .SetDataPoints(new SSChartDataPoint(2), new SSChartDataPoint(49), new SSChartDataPoint(49))
                .GetStack();

            Assert.Equal(new[] { 5d, 47.5, 47.5 }, Array.ConvertAll(stack, x => x.PercentageSpan));
            // The third start is asserted as a whole 52, not 5 + 47.5, yet the last point still
            // ends exactly at 100.
            Assert.Equal(new[] { 0d, 5, 52 }, Array.ConvertAll(stack, x => x.PercentageStart));
            Assert.Equal(100, stack[2].PercentageEnd);
        }

        [Fact]
        public void Stacked_chart_of_all_zero_values_shares_equally()
        {
            var stack = new SSChartDataPointCollection()
                .SetScale(100)
                .SetDataPoints(new SSChartDataPoint(0), new SSChartDataPoint(0), new SSChartDataPoint(0))
                .GetStack();

            // With nothing to weigh, 100 split three ways is expected as a whole 33 per point, not
            // 33.33.
            Assert.All(stack, x => Assert.Equal(33, x.PercentageSpan));
        }

        [Fact]
        public void Global_is_dev_for_any_run_mode_but_production_and_survives_a_restore()
        {
            // The Test run mode is the dev state captured here. The Production init below switches
            // IsDev off.
            Global.Init("app", "5.12.1", 512, "dk.example.app", "14", Platform.Android, Version.ApplicationRunmode.Test);
            var saved = Global.GetStateRestorableData();
            Global.Init("app", "1.0", 1, "dk.example.app", "14", Platform.Android, Version.ApplicationRunmode.Production);
            Assert.False(Global.IsDev);

            // Restoring brings back the captured dev flag, version 5.12.1, build 512 and OS major
            // 14, overriding the second Init.
            Global.RestoreState(saved);

            Assert.True(Global.IsDev);
            Assert.Equal("5.12.1", Global.AppVersion.ToString());
            Assert.Equal(512, Global.AppVersion.BuildNumber);
            Assert.Equal(14, Global.OSVersion.Major);
            // Clearing the static AppVersion keeps this test's version out of later tests that
            // read Global.
            Global.AppVersion = null;
        }

        [Fact]
        public void Numbers_round_halves_away_from_zero_and_clamp_into_range()
        {
            // Halves round away from zero: 2.5 gives 3 and -2.5 gives -3, where banker's rounding
            // would give 2 and -2.
            Assert.Equal(3, 2.5f.RoundedInt());
            Assert.Equal(-3, (-2.5).RoundedInt());
            Assert.Equal(0, (-4).Clamp(0, int.MaxValue));
            Assert.Equal(100.0, 140.0.Clamp(0, 100));
            // 1536 bytes is 1536 / 1024 = 1.5 kilobytes.
            Assert.Equal("1.5 KB", 1536L.ToReadableFileSize());
        }

        [Fact]
        public void Invert_flips_the_callers_boolean()
        {
            var expanded = true;

            // Invert changes the caller's own variable, so it must take the bool by reference. An
            // extension on a bool passed by value would flip only a copy.
            expanded.Invert();

            Assert.False(expanded);
        }
    }
}
