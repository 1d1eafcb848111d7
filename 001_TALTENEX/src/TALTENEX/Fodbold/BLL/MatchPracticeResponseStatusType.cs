namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Describes the status of a message where a team has responded to a MatchPracticeRequest
    /// </summary>
	public enum MatchPracticeResponseStatusType{

		/// <summary>
		/// Undefined is value 0, so a new instance has no response status.
		/// </summary>
		Undefined,
		NewResponses,
		Pending,
		Approved

	}

}
