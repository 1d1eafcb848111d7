namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Used to identify screens in the programs (could be pages for iOS and Fragments/Activities for Android/DroidUI)
    /// </summary>
    public enum AppPageName{

        /// <summary>
        /// Undefinded is value 0 and acts as the default; renaming the misspelt member breaks any
        /// code or stored text that names it.
        /// </summary>
        Undefinded,
	    SearchPage,
	    NewsPage,
	    ToolBoxPage,
	    HOPage,
	    NTeamSearchPage,
	    UserTeamPage,
	    SettingsPage,
	    RefereeToolsPage,
	    LivescorePage,
	    MatchTeamCardPage,
	    SubmitResultPage,
	    LawsOfTheGamePage,
	    FutsalLawsOfTheGamePage,
	    MatchPracticePage,
	    PassportPage,
	    FokusScannerPage

    }

}
