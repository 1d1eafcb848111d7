/*
 * Report kind; None is 0, then Livescore 1, MatchFact 2, Referee 3.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum MatchEventReportType{

		None, Livescore, MatchFact, Referee

	}

}
