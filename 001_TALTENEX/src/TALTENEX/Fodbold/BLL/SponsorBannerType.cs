/*
 * Banner placements with implicit int values from None 0 to App2FeedSponsor 55; the numbers come
 * only from position, so inserting or reordering members shifts every later value, which matters
 * wherever a value is stored or sent as an int.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum SponsorBannerType:int { 

	    None,
	    SponsorSplash,
	    ClubTeamlist,
	    ClubInfo,
	    TeamPosition,
	    PoolPosition,
	    LivescoreView,
	    KampKlarActivities,
	    KampKlarActivity,
	    KampKlarBulletinBoard,
	    KampKlarAllActivities,
	    Voucher,
	    PoolMatchProgram,
	    TeamMatchProgram,
	    NewsList,
	    LawsOfTheGame_Sections,
	    Exercise_Child_SearchResult,
	    Exercise_Child_Training,
	    Exercise_Child_Exercise,
	    MessageCenter_Inbox,
	    MessageCenter_Message,
	    MatchTeamCard_Matches,
	    Referee,
	    TeamInfo,
	    NewsItem,
	    NationalTeam_MatchProgram,
	    NationalTeam_Search,
	    NationalTeam_MatchInfo,
	    NationalTeam_MatchFacts,
	    NationalTeam_MatchGallery,
	    NationalTeam_MatchComments,
	    NationalTeam_PlayerInfo,
	    PersonInfo,
	    KampKlarPersonInfo,
	    MyTeamlist,
	    MyTeamlistMatches,
	    MatchesNearby,
	    RowSearchList,
	    RowSearch,
	    ClubSearch,
	    ClubSearchList,
	    LiveMatchSearch,
	    StadiumSearch,
	    ClubActivityList,
	    ClubActivityInfo,
	    KampKlarMyRoles,
	    TeamStatistics,
	    TeamStatisticsPlayerStats,
	    TeamStatisticsShare,
	    /// <summary>
	    /// Value 49, distinct from NationalTeam_MatchInfo at 27; the two are separate placements.
	    /// </summary>
	    MatchInfo,
	    MatchFormation,
	    MatchPracticeSearch,
	    MatchPracticeMyWishes,
	    MatchPracticeMyOffers,
	    WalletMainSponsor,
	    /// <summary>
	    /// Last member, 55; a member appended here gets 56 without moving the others.
	    /// </summary>
	    App2FeedSponsor

    }

}
