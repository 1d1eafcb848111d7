/*
 * Row kinds for a live score table; Undefined is 0, the default.
 */
namespace TALTENEX.Fodbold.BLL{
    
    public enum LiveScoreTableViewRowType{

		Undefined,
		Top_View,
		Top_ReporterPanel,
		PreMatchReporterMention,
		PostMatchReporterMention,
		Event_HomeTeam,
		Event_AwayTeam,
		Event_Neutral

	}

}
