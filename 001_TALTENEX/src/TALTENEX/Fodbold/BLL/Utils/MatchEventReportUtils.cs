/*
 * Groups live-score match events into milestone, booking, goal and penalty-shootout sets and finds
 * the most recent milestone in an event list. Each group property builds a new array on every
 * read. The Ints variants turn those arrays into ints for records that store the event type as a
 * number. LastMilestoneEvent has one overload for LiveScoreLocalStore rows and one for
 * LiveScoreEvent objects. Each LastMilestoneEventType wraps the matching overload and turns a
 * missing result into Undefined. GetSelectablePlayerListHeaderTitles chooses the section titles
 * shown above a player list from the report type, the reporter mode and the event type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.LiveMatch;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class MatchEventReportUtils
    {
        public static MatchEventType[] MilestoneMatchEventTypes => new MatchEventType[] { 
            MatchEventType.LiveScore_ExtraTime_FirstHalfFinish, 
            MatchEventType.LiveScore_ExtraTime_FirstHalfStart, 
            MatchEventType.LiveScore_ExtraTime_SecondHalfFinish, 
            MatchEventType.LiveScore_ExtraTime_SecondHalfStart, 
            MatchEventType.LiveScore_FirstHalfFinish, 
            MatchEventType.LiveScore_FirstHalfStart, 
            MatchEventType.LiveScore_MatchAutoStopped, 
            MatchEventType.LiveScore_MatchInterruptionFinish, 
            MatchEventType.LiveScore_MatchInterruptionStart, 
            MatchEventType.LiveScore_OrdinaryMatchFinish, 
            MatchEventType.LiveScore_PenaltyShootoutFinish, 
            MatchEventType.LiveScore_PenaltyShootoutStart, 
            MatchEventType.LiveScore_SecondHalfFinish, 
            MatchEventType.LiveScore_SecondHalfStart 
        };

        /// <summary>
        /// Used by the LiveScoreLocalStore overload, whose EventType is compared as an int rather
        /// than as a MatchEventType.
        /// </summary>
        private static int[] MilestoneMatchEventTypeInts => MilestoneMatchEventTypes.Select(x => (int)x).ToArray();

        public static MatchEventType[] BookingEventTypes => new MatchEventType[] { MatchEventType.LiveScore_YellowCard, MatchEventType.LiveScore_SecondYellowCard, MatchEventType.LiveScore_RedCard };

        public static int[] BookingEventTypeInts => BookingEventTypes.Select(x => (int)x).ToArray();

        public static MatchEventType[] GoalEventTypes => new MatchEventType[] { MatchEventType.LiveScore_Goal, MatchEventType.LiveScore_OwnGoal, MatchEventType.LiveScore_Penalty, MatchEventType.LiveScore_PenaltyMiss };

        public static int[] GoalEventTypeInts => GoalEventTypes.Select(x => (int)x).ToArray();

        public static MatchEventType[] PenaltyShootoutGoalEventTypes => new MatchEventType[] { MatchEventType.LiveScore_PenaltyShootoutGoal, MatchEventType.LiveScore_PenaltyShootoutMiss };


        /// <summary>
        /// Returns Undefined whenever LastMilestoneEvent returns null: a null or empty list, no
        /// milestone in the list, or an exception during the scan.
        /// </summary>
        public static MatchEventType LastMilestoneEventType(List<LiveScoreLocalStore> inputList)
        {
            var eventEntity = LastMilestoneEvent(inputList);
            if (eventEntity != null)
            {
                return eventEntity.EventType.ToEnum<MatchEventType>();
            }
            return MatchEventType.Undefined;
        }

        public static LiveScoreLocalStore LastMilestoneEvent(List<LiveScoreLocalStore> inputList)
        {
            try
            {
                if(inputList.NotNullAndAny())
                {
                    // Read once into a local, because the property allocates a new array on every
                    // access and would otherwise do so for each element.
                    var milestoneTypes = MilestoneMatchEventTypeInts;
                    LiveScoreLocalStore result = null;
                    inputList.ForEachReverse(x =>
                    {
                        // The return below only ends the current callback, not the walk. This
                        // result == null check is what keeps the first accepted element from being
                        // replaced by later ones.
                        if (result == null && milestoneTypes.Contains(x.EventType))
                        {
                            result = x;
                            return;
                        }
                    });
                    return result;
                }
                return null;
            }
            catch
            {
                // Any exception during the scan becomes null instead of propagating, including the
                // one a null element causes when its EventType is read.
                return null;
            }
        }

        public static MatchEventType LastMilestoneEventType(List<LiveScoreEvent> inputList)
        {
            var eventEntity = LastMilestoneEvent(inputList);
            if (eventEntity != null)
            {
                return eventEntity.Type;
            }
            return MatchEventType.Undefined;
        }

        /// <summary>
        /// Same scan as the LiveScoreLocalStore overload, but it compares the enum Type directly,
        /// so no int projection is needed.
        /// </summary>
        public static LiveScoreEvent LastMilestoneEvent(List<LiveScoreEvent> inputList)
        {
            try
            {
                if (inputList.NotNullAndAny())
                {
                    var milestoneTypes = MilestoneMatchEventTypes;
                    LiveScoreEvent result = null;
                    inputList.ForEachReverse(x =>
                    {
                        if (result == null && milestoneTypes.Contains(x.Type))
                        {
                            result = x;
                            return;
                        }
                    });
                    return result;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public static string[] GetSelectablePlayerListHeaderTitles(MatchEventReportType reportType, MatchEventType eventType, ViewModels.LivescoreViewModel.ReporterMode? reporterMode = null)
        {
            // Livescore reports always get a single section. Every other report type takes the
            // else branch.
            if (reportType.Equals(MatchEventReportType.Livescore))
            {
                return new[] { "Spillere" };
            }
            else
            {
                // A null reporterMode never equals Referee, so it behaves like any non-referee
                // mode. Referee mode or an own goal gets an extra leading section ahead of
                // starters and substitutes.
                if(reporterMode == ViewModels.LivescoreViewModel.ReporterMode.Referee || eventType == MatchEventType.LiveScore_OwnGoal)
                {
                    return new[] { "Andet", "Startende spillere", "Indskiftere" };
                }
                else
                {
                    // Outside those cases, an event for which IsBooking() is true adds an
                    // officials section after starters and substitutes. Any other event gets only
                    // those two sections.
                    if (eventType.IsBooking())
                    {
                        return new[] { "Startende spillere", "Indskiftere", "Officials" };
                    }
                    else
                    {
                        return new[] { "Startende spillere", "Indskiftere" };
                    }   
                }
            }
        }
    }
}
