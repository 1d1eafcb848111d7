/*
 * Classifies live-score match event types and chooses an icon name for each. IsMilestoneEvent and
 * IsBooking are fixed membership tests. GetIcon maps types to icon resource names and reports
 * through an out flag whether the icon may be tinted.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class MatchEventTypeExtensions
    {
        #region Methods

        public static bool IsMilestoneEvent(this MatchEventType type)
        {
            // Milestones are the starts and finishes of halves, extra-time halves and
            // interruptions, plus the ordinary match and penalty shootout finishes.
            // MatchAutoStopped and PenaltyShootoutStart are not milestones, though GetIcon still
            // gives them the whistle icon.
            return type == MatchEventType.LiveScore_FirstHalfStart
                        || type == MatchEventType.LiveScore_FirstHalfFinish
                        || type == MatchEventType.LiveScore_SecondHalfStart
                        || type == MatchEventType.LiveScore_SecondHalfFinish
                        || type == MatchEventType.LiveScore_MatchInterruptionStart
                        || type == MatchEventType.LiveScore_MatchInterruptionFinish
                        || type == MatchEventType.LiveScore_ExtraTime_FirstHalfStart
                        || type == MatchEventType.LiveScore_ExtraTime_FirstHalfFinish
                        || type == MatchEventType.LiveScore_ExtraTime_SecondHalfStart
                        || type == MatchEventType.LiveScore_ExtraTime_SecondHalfFinish
                        || type == MatchEventType.LiveScore_OrdinaryMatchFinish
                        || type == MatchEventType.LiveScore_PenaltyShootoutFinish;
        }

        public static bool IsBooking(this MatchEventType type)
        {
            // Only the three card types count as bookings.
            return type == MatchEventType.LiveScore_YellowCard
                        || type == MatchEventType.LiveScore_SecondYellowCard
                        || type == MatchEventType.LiveScore_RedCard;
        }

        public static string GetIcon(this MatchEventType t, out bool tintingAllowed)
        {
            // Delegates to the full overload with isHomeTeamPlayer set to false.
            return GetIcon(t, false, out tintingAllowed);
        }

        public static string GetIcon(this MatchEventType t, bool isHomeTeamPlayer, out bool tintingAllowed)
        {
            // Tinting defaults to allowed, and only the card and substitution cases turn it off.
            // Callers should read the flag after every call.
            tintingAllowed = true;
            switch (t)
            {
                case MatchEventType.LiveScore_FirstHalfStart:
                case MatchEventType.LiveScore_FirstHalfFinish:
                case MatchEventType.LiveScore_SecondHalfStart:
                case MatchEventType.LiveScore_SecondHalfFinish:
                case MatchEventType.LiveScore_MatchInterruptionStart:
                case MatchEventType.LiveScore_MatchInterruptionFinish:
                case MatchEventType.LiveScore_ExtraTime_FirstHalfStart:
                case MatchEventType.LiveScore_ExtraTime_FirstHalfFinish:
                case MatchEventType.LiveScore_ExtraTime_SecondHalfStart:
                case MatchEventType.LiveScore_ExtraTime_SecondHalfFinish:
                case MatchEventType.LiveScore_OrdinaryMatchFinish:
                case MatchEventType.LiveScore_MatchAutoStopped:
                case MatchEventType.LiveScore_PenaltyShootoutFinish:
                case MatchEventType.LiveScore_PenaltyShootoutStart:
                    // All milestone-style types, including auto stop and shootout start, share the
                    // whistle icon.
                    return "MatchEvent_Whistle";

                case MatchEventType.LiveScore_Goal:
                    return "MatchEvent_Ball";

                case MatchEventType.LiveScore_Penalty:
                case MatchEventType.LiveScore_PenaltyShootoutGoal:
                    // A penalty and a scored shootout penalty share the penalty goal icon, while
                    // an own goal reuses the plain ball icon.
                    return "MatchEvent_PenaltyGoal";

                case MatchEventType.LiveScore_OwnGoal:
                    return "MatchEvent_Ball";

                case MatchEventType.LiveScore_YellowCard:
                    tintingAllowed = false;
                    return "MatchEvent_YellowCard";

                case MatchEventType.LiveScore_SecondYellowCard:
                    tintingAllowed = false;
                    return "MatchEvent_SecondYellowCard";

                case MatchEventType.LiveScore_RedCard:
                    tintingAllowed = false;
                    return "MatchEvent_RedCard";

                case MatchEventType.LiveScore_Substitution:
                    tintingAllowed = false;
                    return "MatchEvent_Substitution";

                case MatchEventType.LiveScore_PenaltyShootoutMiss:
                case MatchEventType.LiveScore_PenaltyMiss:
                    // A missed penalty in play and a missed penalty in a shootout share one icon.
                    return "MatchEvent_PenaltyMiss";

                default:
                    // Unlisted types get an empty name with tinting still allowed, so callers must
                    // handle a blank icon.
                    return "";
            }
        }

        #endregion
    }
}
