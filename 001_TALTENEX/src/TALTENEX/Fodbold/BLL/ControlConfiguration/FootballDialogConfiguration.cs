/*
 * Holds the content and styling for a simple dialog: title, message, optional image, one button
 * label, an optional web address and a line flag.
 */
using AlreTor.BLL;
using AlreTor.BLL.Media;


using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FootballDialogConfiguration
	{
		// MARK: Public
		public string Title { get; set; }

		public string Message { get; set; }

		public TextAlignment MessageTextAlignment { get; set; } = TextAlignment.Left;

		public MontserratFontWeight MessageFontWeight { get; set; } = MontserratFontWeight.Regular;

		public ImageReference ImageRef { get; set; }

		/// <summary>
		/// When no text is given, the button shows the shared OK text.
		/// </summary>
		public string ButtonText { get; set; } = TXT.Ok;

		public string WebUrl { get; set; }

		public bool AddLine { get; set; }
	}
}
