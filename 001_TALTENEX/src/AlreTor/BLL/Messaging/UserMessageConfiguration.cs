/*
 * Two switches for how user messages are shown, both on by default.
 */
namespace AlreTor.BLL.Messaging
{
	public class UserMessageConfiguration
	{
		public bool InlineEnabled { get; set; } = true;
		public bool AlertDialogEnabled { get; set; } = true;
	}
}
