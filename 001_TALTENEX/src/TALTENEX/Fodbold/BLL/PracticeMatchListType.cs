/*
 * List filter; Undefined 0 is default, Approved 1, Pending 2.
 */
namespace TALTENEX.Fodbold.BLL{

    public enum PracticeMatchListType{

		Undefined,
		Approved,
		Pending

	}

}
