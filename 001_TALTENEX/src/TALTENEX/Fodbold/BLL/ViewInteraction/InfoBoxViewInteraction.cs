/*
 * Configuration for an info box that shows a text and, when the second constructor is used, an
 * icon. With the text-only constructor Icon stays null.
 */
namespace TALTENEX.Fodbold.BLL.ViewInteraction
{
    public class InfoBoxViewInteraction : AlreTor.BLL.RxUI.RxViewInteractionConfiguration
    {
        #region Properties
        public string Text { get; set; }
        public AlreTor.BLL.Media.ImageReference Icon { get; set; }
        #endregion

        #region Constructors
        public InfoBoxViewInteraction(string text)
        {
            Text = text;
        }

        public InfoBoxViewInteraction(AlreTor.BLL.Media.ImageReference icon, string text)
        {
            Icon = icon;
            Text = text;
        }

        #endregion
    }
}
