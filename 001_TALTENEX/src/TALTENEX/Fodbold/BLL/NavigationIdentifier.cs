/*
 * Navigation targets numbered by position from Undefined 0 to Social_KCMS 64, with None as a
 * second name for 0; since values are implicit, inserting a member anywhere shifts every later
 * number, which matters for any value kept as an int.
 */
namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Represents a fragment or view used in the app's iOS and Android versions.
    /// </summary>
    public enum NavigationIdentifier{

        /// <summary>
        /// Shares 0 with None, so default(NavigationIdentifier) and None compare equal.
        /// </summary>
        Undefined,
        AppVersion,
        MessageCenter,
        MessageCenterSettings,
        TournamentSearch,
        RowSearch,
        LiveMatchSearch,
        MatchSearch, 
        StadiumSearch, 
        RefereeAccessibility, 
        RefereeAbsence, 
        RefereeMatchProgram, 
        RefereeMatchSelect, 
        RefereeStats,
        ClubSearch,
        ClubActivities,
        PassportPage,
        Wallet,
        FavoritsPage,
        ClubCardSponsorPager,
        ClubCardSponsorList,
        NationalTeamSearch,
        /// <summary>
        /// NationalTeamSearch is 21, Male 22, Female 23; a check for one does not match the others.
        /// </summary>
        NationalTeamSearchMale,
        NationalTeamSearchFemale,
        MatchSelect_MatchResult,
        MatchSelect_MatchTeamCard,
        MatchSelect_Livescore,
        MatchTeamCard,
        ExerciseSearch,
        ExerciseSearch2,
        ExerciseFutsal,
        CourseList,
        NewsList,
        ClubCMSNews,
        NewsSettings,
        MyFootball,
        Feedback,
        MyStatistik,
        MatchEventReport,
        LawsOfTheGameFutsal,
        LawsOfTheGameFootball,
        MatchResultReport,
        Notifications,
        HO, 
        ProfilePage, 
        PrivatPolicy, 
        UnionList, 
        BecomeReferee, 
        DeveloperTools, 
        BandwidthUsage_AlertDialog, 
        ServiceLog,
        PracticeMatch, 
        TeamStatistics,
        UserAccount,
        KlubOfficeMenu,
        RefereeDialogs, 
        UserMenuMainLoadingItem, 
        CookiePage, 
        AppHelpPage,
        PlayerMatch,
        Social_ITK,
        Social_FA,
        Social_KK,
        Social_KO,
        /// <summary>
        /// Last auto-numbered member, 64; one added below None would count on from 0 and take 1,
        /// AppVersion's value.
        /// </summary>
        Social_KCMS,

        /// <summary>
        /// No navigation target; the same value as Undefined.
        /// </summary>
        None = Undefined,
    }

}
