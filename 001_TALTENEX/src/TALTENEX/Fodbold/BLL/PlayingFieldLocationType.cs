/*
 * Numbered from Home 1; the zero default matches no member.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum PlayingFieldLocationType{

		Home = 1,
		Away,
		Neutral

	}

}
