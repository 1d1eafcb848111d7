/*
 * Activity display choice; None is 0 and therefore the default value.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum ActivityDisplayType{

		None,
		HudSpinner,
		MinimalisticSpinner

	}

}
