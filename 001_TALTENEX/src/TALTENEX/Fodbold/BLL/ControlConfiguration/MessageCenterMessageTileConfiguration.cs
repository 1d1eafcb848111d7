/*
 * Settings for a message-center tile: a MessageModel, a MessageSentModel, a MessageCenterBox and a
 * web view height, each at its type default until assigned.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MessageCenterMessageTileConfiguration : ListItemTileConfiguration
	{
		public MessageCenterMessageTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public MessageCenterMessageTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor)
			: base (identifier, cellBackgroundColor)
		{
		}

		public MessageModel Message { get; set; }

		public MessageSentModel MessageSent { get; set; }

		public MessageCenterBox Box { get; set; }

		public int WebViewHeight { get; set; }
	}
}
