/*
 * Check outcome; MatchNotValidForReport is 0, so default reads as not valid.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum MatchCheckResult
	{
		MatchNotValidForReport,
		MatchNotExisting,
		Ok,
		MatchValidForFacts,
		ProceedWithConfirmation
	}

}
