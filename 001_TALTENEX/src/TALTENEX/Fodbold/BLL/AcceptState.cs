/*
 * Accept outcome; Undefined is 0, so an unset value reads Undefined.
 */
namespace TALTENEX.Fodbold.BLL {

    public enum AcceptState{

        Undefined,
        Accepted,
        Rejected
        
    }

}
