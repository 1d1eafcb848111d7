/*
 * Card kinds with fixed values: None is 0 and the default, negatives -1 to -14 stand apart from
 * the positive cards 1 to 25, which have no gaps.
 */
namespace TALTENEX.Fodbold.BLL{
    
    public enum CardType {

		None						=  0,

		// Reserved negative values
		ActionCard					= -1,
		MatchInfo					= -2,
		Passport					= -3,
		ProfileSettingsMembershipClubList = -4,
		ProfileSettingsPlayerCertificate = -5,
		ProfileSettingsPassportCondition = -6,
		NewsStoryList               = -7,
		CardListSectionHeader       = -8,
		TeamInfo                    = -9,
		ProfileSettingsImageCard            = -10,
		CardListHeader				= -11,
		OnboardPassport				= -12,
		ProfilePersonAssignmentsCardView				= -13,
		InfoCardView				= -14,

		PlayerProfile			    = 1,
		PlayerPerformance		    = 2,
        PlayerMatchCount            = 3,
        PlayerActivityLevel         = 4,
        PlayerTrivia                = 5,

		PreMatchAbout				= 6,
		PreMatchPosition			= 7,
		PreMatchLatestMatches		= 8,
		PreMatchOpponentProfiles	= 9,
		PreMatchTeamPhysics			= 10,
		PreMatchOpponentLineup		= 11,

        PostMatchNumbers			= 12,
		PostMatchFacts				= 13,

		/// <summary>
		/// Declared above 14 but valued 15, so sorting by value puts PostMatchWeekNumbers first; go
		/// by the numbers, not declaration order.
		/// </summary>
		PoolPosition				= 15,
		PostMatchWeekNumbers		= 14,

        TeamForm                    = 16,
        TeamLatestFormation			= 17,
        TeamMatchCount              = 18,
        TeamPhysics                 = 19,
        TeamMatchGeo                = 20,

        HomeNextMatch               = 21,
        NewsWeekDataNumbers         = 22,
        NewsTeamEfforts             = 23,
        NewsWeekPlayerEfforts       = 24,
        /// <summary>
        /// Highest value, 25; with explicit numbers, a new card needs its own unused value such as
        /// 26.
        /// </summary>
        ProfileMatchCount           = 25,

    }

}
