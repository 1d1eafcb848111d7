/*
 * Page notification payload with a level, header, short and full text, and a list of buttons.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageNotification
{
    public class PageNotificationModel
    {
        public NotificationLevel NotificationLevel { get; set; }
        public string Header { get; set; }
        public string Short { get; set; }
        public string Text { get; set; }
		/// <summary>
		/// Newtonsoft reads and writes this list under the JSON key "lButtons", so renaming the
		/// property keeps the wire format.
		/// </summary>
		[JsonProperty("lButtons")]
		public List<PageNotificationButtonModel> Buttons { get; set; }
    }
}
