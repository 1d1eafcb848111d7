/*
 * File kind; None 0 is the default, then File, Image, Video.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum ThreadMessageFileType{

	    None,
	    File,
	    Image,
	    Video

    }

}
