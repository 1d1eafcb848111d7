/*
 * Match event kinds numbered by position, Undefined 0 to LiveScore_FreeKickGoal 25.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum MatchEventType{

		Undefined,
		LiveScore_Goal,
		LiveScore_OwnGoal,
		LiveScore_Penalty,
		LiveScore_YellowCard,
		LiveScore_RedCard,
		LiveScore_Substitution,
		LiveScore_FirstHalfStart,
		LiveScore_FirstHalfFinish,
		LiveScore_SecondHalfStart,
		LiveScore_SecondHalfFinish,
		LiveScore_MatchInterruptionStart,
		LiveScore_MatchInterruptionFinish,
		LiveScore_ExtraTime_FirstHalfStart,
		LiveScore_ExtraTime_FirstHalfFinish,
		LiveScore_ExtraTime_SecondHalfStart,
		LiveScore_ExtraTime_SecondHalfFinish,
		LiveScore_OrdinaryMatchFinish,
		LiveScore_MatchAutoStopped,
		LiveScore_SecondYellowCard,
		LiveScore_PenaltyShootoutGoal,
		LiveScore_PenaltyShootoutMiss,
		LiveScore_PenaltyShootoutFinish,
		LiveScore_PenaltyMiss,
		LiveScore_PenaltyShootoutStart,
		LiveScore_FreeKickGoal,
		/// <summary>
		/// Alias of LiveScore_SecondYellowCard (19); a switch can hold only one of them.
		/// </summary>
		LiveScore_SecondYellowCardAndRedCard = LiveScore_SecondYellowCard,
		/// <summary>
		/// Alias of LiveScore_Penalty (3); a member added below would take 4,
		/// LiveScore_YellowCard's value.
		/// </summary>
		LiveScore_PenaltyGoal = LiveScore_Penalty

	}

}
