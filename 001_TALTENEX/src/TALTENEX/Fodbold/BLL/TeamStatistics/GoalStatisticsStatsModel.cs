/*
 * Reactive stats model for goals scored and conceded per minute interval, which also derives a
 * chart scale from them. MaxRawValue finds the busiest interval across both lists. MaxScaleValue
 * turns that into a scale ceiling and, as a side effect, sets ScaleModulusValue to the matching
 * step. Read MaxScaleValue before ScaleModulusValue, or the step still holds its default of 5 or
 * the value left by an earlier read.
 */
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    [JsonObject]
    public class GoalStatisticsStatsModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }

        [Reactive]
        public List<GoalStatisticsDTO> Goals { get; set; }

        [Reactive]
        public List<GoalStatisticsDTO> GoalsAgainst { get; set; }

        [Reactive]
        public List<int> GoalInterval { get; set; }

        public int ScaleModulusValue { get; set; } = 5;

        public bool AnyValue
        {
            get
            {
                return (Goals.NotNullAndAny() || GoalsAgainst.NotNullAndAny());
            }
        }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }

        /// <summary>
        /// Gives the largest number of goals in any single MinuteInterval, taken over both lists.
        /// For example, scored goals in intervals 1, 1 and 3 plus one conceded goal in interval 2
        /// give max(2, 1) = 2. The result stays 0 when neither list passes NotNullAndAny.
        /// </summary>
        public int MaxRawValue
        {
            get
            {
                var goalsHighestInterval = 0;
                var goalsAgainstHighestInterval = 0;

                if (Goals.NotNullAndAny())
                {
                    // Groups by interval and keeps only the size of the biggest group, so ties
                    // between intervals do not change the result.
                    goalsHighestInterval = Goals.GroupBy(x => x.MinuteInterval)
                        .OrderByDescending(x => x.Count())
                        .FirstOrDefault().Count();
                }

                if (GoalsAgainst.NotNullAndAny())
                {
                    goalsAgainstHighestInterval = GoalsAgainst.GroupBy(x => x.MinuteInterval)
                        .OrderByDescending(x => x.Count())
                        .FirstOrDefault().Count();
                }

                // Both counts start at 0, so this array always has two elements and Max never sees
                // an empty sequence.
                return new int[] { goalsHighestInterval, goalsAgainstHighestInterval }.Max();
            }
        }

        public int MaxScaleValue
        {
            get
            {
                var maxRawValue = MaxRawValue;

                var maxScaleValue = 20;

                // Bands are tested from smallest upward and the first match returns, so each later
                // test in practice catches only values the earlier ones rejected. For example, a
                // raw value of 7 fails this test and lands in the 0 to 10 band, giving scale 10
                // and step 2.
                if (maxRawValue.IsBetween(0, 5))
                {
                    maxScaleValue = 5;
                    ScaleModulusValue = 1;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 10))
                {
                    maxScaleValue = 10;
                    ScaleModulusValue = 2;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 15))
                {
                    maxScaleValue = 15;
                    ScaleModulusValue = 3;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 20))
                {
                    maxScaleValue = 20;
                    ScaleModulusValue = 4;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 25))
                {
                    maxScaleValue = 25;
                    ScaleModulusValue = 5;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 40))
                {
                    maxScaleValue = 40;
                    ScaleModulusValue = 10;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 50))
                {
                    maxScaleValue = 75;
                    ScaleModulusValue = 15;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 100))
                {
                    maxScaleValue = 100;
                    ScaleModulusValue = 20;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 150))
                {
                    maxScaleValue = 150;
                    ScaleModulusValue = 30;
                    return maxScaleValue;
                }

                if (maxRawValue.IsBetween(0, 200))
                {
                    maxScaleValue = 200;
                    ScaleModulusValue = 40;
                    return maxScaleValue;
                }

                // Values beyond every band fall through to the initial 20, and ScaleModulusValue
                // keeps whatever value it had before this read.
                return maxScaleValue;
            }
        }
    }
}
