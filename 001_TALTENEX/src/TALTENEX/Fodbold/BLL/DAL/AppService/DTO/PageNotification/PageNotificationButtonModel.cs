/*
 * Data holder for one notification button: its caption Text and target Link.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageNotification
{
	public class PageNotificationButtonModel
	{
		public string Text { get; set; }
		public string Link { get; set; }
	}
}
