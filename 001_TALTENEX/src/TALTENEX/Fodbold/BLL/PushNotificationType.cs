namespace TALTENEX.Fodbold.BLL{

	/// <summary>
	/// Used for various push notification operations, for instance updating an UI element instance
	/// </summary>
	public enum PushNotificationType{

		/// <summary>
		/// Unknown is value 0, so an unset type is Unknown; members are implicit.
		/// </summary>
		Unknown,
        AlertMessage,
		Match,
		News,
		MessageCenter,
		Livescore,
		MatchTeamCard,
		Billing,
		UserTeam,
		HO,
		HO_Activity,
		Passport,
		WebUrl,
		CommercialDialog

	}

}
