using AlreTor.BLL.Media;

namespace AlreTor.BLL.Sheets
{
    /// <summary>
    /// The top of a sheet: its title, the text of its close button and an optional icon left of
    /// the title.
    /// </summary>
    public class SheetCaptionInfo
    {
        public SheetCaptionInfo()
        {
        }

        public SheetCaptionInfo(string title, string closeButtonText)
        {
            Title = title;
            CloseButtonText = closeButtonText;
        }

        public string Title { get; set; }

        public string CloseButtonText { get; set; }

        public ImageReference LeftSideIcon { get; set; }

        public float LeftSideIconSize { get; set; }
    }
}
