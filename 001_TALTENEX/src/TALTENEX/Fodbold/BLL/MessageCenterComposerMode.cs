/*
 * Composer mode; Undefined is 0 and the default value.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum MessageCenterComposerMode{
		
		Undefined,
		HOTeam,
		HOActivity,
		Reply

	}

}
