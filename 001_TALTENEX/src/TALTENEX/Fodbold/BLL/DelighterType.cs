namespace TALTENEX.Fodbold.BLL{

	/// <summary>
	/// Used when creating a delighter tile
	/// </summary>
	public enum DelighterType{

		/// <summary>
		/// Numbering starts at 1, so default 0 matches no tile type.
		/// </summary>
		PoolPosition = 1,
		MatchManOfMatch,
		TeamMostGoals,
		TeamMostAssists,
		PoolMostGoals,
		PoolFewestGoals,
		MatchVideo,
		NotLoggedIn

	}

}
