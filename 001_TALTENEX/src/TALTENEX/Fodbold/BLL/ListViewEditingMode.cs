/*
 * List editing mode; None is 0 and the default value.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum ListViewEditingMode{

	    None,
	    Delete,
	    DeleteMove

    }

}
