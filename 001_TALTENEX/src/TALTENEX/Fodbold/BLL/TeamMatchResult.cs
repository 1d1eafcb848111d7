/*
 * Result from a team's view; Undefined 0 is default, then Win, Draw, Loss.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum TeamMatchResult{

		Undefined,
	    Win,
	    Draw,
	    Loss

    }

}
