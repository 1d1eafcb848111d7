/*
 * Values start at 1, so the zero default matches no member.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum ClubImageAcceptType{

		TALTENEX		=1,
		Club	=2

	}

}
