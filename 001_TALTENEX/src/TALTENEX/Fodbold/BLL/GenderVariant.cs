/*
 * Default is 0, so an unset field already holds Default.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum GenderVariant {

	    Default,
		Foda,
		NTeam

    }

}
