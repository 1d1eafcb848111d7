/*
 * Explicit int values 0 to 7; MatchesNearby is 0 and thus the default.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum MatchProgramKind:int { 

	    MatchesNearby			= 0 ,
	    ByStadium				= 1 ,
	    LiveMatches				= 2	,
	    MyTeams					= 3 , 
	    UserTeams				= 4 ,
	    Pool					= 5 ,
	    Team					= 6 , 
	    NationalTeam			= 7

    }

}
