/*
 * Message box selector; None is 0, the default when unset.
 */
namespace TALTENEX.Fodbold.BLL{

	public enum MessageCenterBox{

		None,
		Inbox,
		Sent,
		Archived,
        FromNotification

	}

}
