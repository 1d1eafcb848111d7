/*
 * Player state; None is 0 and the default before Stopped or Playing.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum MediaPlayerStates{

	    None,
	    Stopped,
	    Playing

    }

}
