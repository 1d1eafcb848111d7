/*
 * Report context; Undefined is 0, the default when nothing is set.
 */
namespace TALTENEX.Fodbold.BLL{
    
    public enum MatchFactsEventReportContext {

		Undefined,
		MatchList,
		MatchInfo,
		MatchResult
		
	}

}
