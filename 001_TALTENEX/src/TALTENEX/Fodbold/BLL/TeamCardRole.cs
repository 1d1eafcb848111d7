/*
 * Role on a team card; Player is 0 and thus the default.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum TeamCardRole{

	    Player,
	    Official

    }

}
