namespace TALTENEX.Fodbold.BLL{

	public enum MatchRulesScope{

		/// <summary>
		/// Match is value 0 and is the default scope.
		/// </summary>
		Match,
		Pool,
		Referee,

		/// <summary>
		/// The rules as a player's match shows them: the match scope.
		/// </summary>
		Player = Match

	}

}
