/*
 * Chip layout choice; Default is 0, so unset values mean Default.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum ChipLayout{

		Default,
		Gray

	}

}
