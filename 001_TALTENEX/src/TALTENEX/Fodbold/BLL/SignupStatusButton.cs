/*
 * Button kinds; Undefined 0 is default, then Unsubscribe 1 through ConfirmSelect 4.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum SignupStatusButton{

	    Undefined,
	    Unsubscribe,
	    Subscribe,
	    Available,
	    ConfirmSelect

    }

}
