/*
 * Computes an index into a list of matches that may also hold banner entries, which are the ones
 * with a non-null DFPBanner. Three methods first honour an optional priority match id and return
 * the entry after it. Otherwise they scan for the first non-banner match past a time threshold.
 * GetMatchIndexBeforeNextScheduled and GetMatchIndexFromOffset step back from
 * GetMatchIndexOfNextScheduled's answer. GetMatchIndexOfNextUnplayed selects by the played and
 * dropped flags instead of by time.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class MatchProgramUtils
    {
        public static int GetMatchIndex(List<UnifiedMatch> items, int priorityMatchId = 0)
        {
            if(priorityMatchId > 0)
            {
                var priorityIndex = items.FindIndex(x => x.MatchId == priorityMatchId);
                // Returns the entry after the priority match, capped at the last index. In a list
                // of 10, a match at index 3 gives 4 and one at index 9 gives 9.
                if (priorityIndex > -1)
                    return (priorityIndex + 1).Clamp(0, items.Count - 1);
            }

            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if(item.DFPBanner == null)
                {
                    // The threshold is the moment one day before now, passed through Midnight(). A
                    // last entry that is a banner is never returned, so in that case, and for an
                    // empty list, the result is 0.
                    var compareTo = DateTime.Now.AddDays(-1).Midnight();
                    if (item.GetMatchDateTime().Ticks > compareTo.Ticks || i == items.Count - 1)
                        return i;
                }
            }
            return 0;
        }

        public static int GetMatchIndexOfNextScheduled(List<UnifiedMatch> items, int priorityMatchId = 0)
        {
            if (priorityMatchId > 0)
            {
                var priorityIndex = items.FindIndex(x => x.MatchId == priorityMatchId);
                if (priorityIndex > -1)
                    return (priorityIndex + 1).Clamp(0, items.Count - 1);
            }

            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (item.DFPBanner == null)
                {
                    if (item.GetMatchDateTime().Ticks > DateTime.Now.Ticks || i == items.Count - 1)
                        return i;
                }
            }
            return 0;
        }

        public static int GetMatchIndexBeforeNextScheduled(List<UnifiedMatch> items, int priorityMatchId = 0)
        {
            if (priorityMatchId > 0)
            {
                var priorityIndex = items.FindIndex(x => x.MatchId == priorityMatchId);
                if (priorityIndex > -1)
                    return (priorityIndex + 1).Clamp(0, items.Count - 1);
            }

            // When the priority match is absent, the inner call falls back to the time scan.
            // Subtracting one and flooring at 0 turns a next-scheduled index of 5 into 4 and an
            // index of 0 into 0.
            return (GetMatchIndexOfNextScheduled(items, priorityMatchId) - 1).Clamp(0, int.MaxValue);
        }

        public static int GetMatchIndexOfNextUnplayed(List<UnifiedMatch> items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (item.DFPBanner != null)
                {
                    if(i == items.Count - 1)
                        return i;
                }
                else
                {
                    // && binds tighter than ||, so the last non-banner entry is returned whether
                    // or not it was played. A banner is returned only when it is the last entry.
                    if (item.MatchPlayed == false && item.HomeTeamDropped == false && item.AwayTeamDropped == false || i == items.Count - 1)
                        return i;
                }
            }
            return 0;
        }

        public static int GetMatchIndexFromOffset(List<UnifiedMatch> items, int recentResultsOffset = 0)
        {
            // Steps back recentResultsOffset entries from the next scheduled match, floored at 0.
            // Next scheduled 7 with offset 3 gives 4, and with offset 9 gives 0.
            return (GetMatchIndexOfNextScheduled(items, 0) - recentResultsOffset).Clamp(0, int.MaxValue);
        }
    }
}
