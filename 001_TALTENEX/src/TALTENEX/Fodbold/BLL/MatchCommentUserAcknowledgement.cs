/*
 * User acknowledgement state; Undefined is 0 and the default.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum MatchCommentUserAcknowledgement{

		Undefined,
		Accepted,
		Rejected,
		Banned

	}

}
