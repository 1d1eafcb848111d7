/*
 * Feed task codes 1 to 6; zero, the default, names no member.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed{

    public enum TaskType{

	    Holdkort	= 1,
	    Livescore	= 2,
	    Resultat	= 3,
	    Kampfakta	= 4,
	    ManOfMatch	= 5,
	    LiveScoreList = 6

    }

}
