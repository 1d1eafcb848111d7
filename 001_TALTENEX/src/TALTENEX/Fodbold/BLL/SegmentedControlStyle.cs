/*
 * Control styles; Red is 0, so an unset field reads Red.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum SegmentedControlStyle{

	    Red,
	    Black,
	    Dark

    }

}
