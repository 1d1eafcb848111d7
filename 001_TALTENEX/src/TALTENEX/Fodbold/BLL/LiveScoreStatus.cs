/*
 * Live score progress; Undefined is 0, then Waiting, Live, Finished.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum LiveScoreStatus{

		Undefined,
		Waiting,
		Live,
		Finished

	}

}
