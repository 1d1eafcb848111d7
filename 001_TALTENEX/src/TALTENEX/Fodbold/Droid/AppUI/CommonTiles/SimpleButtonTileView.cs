/*
 * Builds a list tile holding a single button. InitTile creates the button from the tile
 * configuration's ButtonConfiguration and stretches it to the stack's width at its own height. It
 * also hands the configuration a callback that drives the button's activity spinner, so model code
 * can switch the spinner through SetActivityProgressActive without holding the view. Update later
 * replaces the text and maps a colour style to a background and text colour pair.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    /// <summary>
    /// Tile with one full-width button from the configuration; its spinner host id is the
    /// configuration's ButtonActivityIndicatorHostId.
    /// </summary>
    public class SimpleButtonTileView : ListItemTileView
    {
        private FDKButton _button;

        public SimpleButtonTileView(Context context, SimpleButtonTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            var config = (SimpleButtonTileConfiguration)Configuration;
            // The base setup runs before the button is added to StackView.
            base.InitTile();
            _button = ButtonFactory.CreateButton(Context, config.ButtonConfiguration);
            _button.ActivityIndicatorHostId = SimpleButtonTileConfiguration.ButtonActivityIndicatorHostId;
            StackView.Add(_button);
            // Width fills the stack; height is the button's own ActualHeight.
            _button.SetLinearLayoutParameters(LP.MatchParent, _button.ActualHeight);
            _button.OnActivitySpinnerFinished = config.ButtonConfiguration.OnActivitySpinnerFinished;
            // The delegate captures this tile's button and always animates, passing true, the
            // configuration's indicator appearance and null. A later tile built from the same
            // configuration replaces the delegate with its own.
            config.ButtonConfiguration.SetActivityProgressActive = inProgress => _button.SetActivityInProgress(inProgress, true, config.ButtonConfiguration.ActivityIndicatorAppearance, null);
        }

        /// <summary>Sets the button's text and colours (primary colours for a style without its own).</summary>
        public void Update(string text, ButtonConfiguration.ColorStyle style)
        {
            // Primary colours are the default, kept for any style that has no case below.
            var bg = StyleManager.AppColor.Button.Primary.Color;
            var fg = StyleManager.AppColor.Button.Primary.TextColor;
            switch (style)
            {
                case ButtonConfiguration.ColorStyle.Success:
                    bg = StyleManager.AppColor.Button.Success.Color;
                    fg = StyleManager.AppColor.Button.Success.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.White:
                    bg = StyleManager.AppColor.Button.White.Color;
                    fg = StyleManager.AppColor.Button.White.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.BlackGhost:
                    bg = StyleManager.AppColor.Button.BlackGhost.Color;
                    fg = StyleManager.AppColor.Button.BlackGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.WhiteGhost:
                    bg = StyleManager.AppColor.Button.WhiteGhost.Color;
                    fg = StyleManager.AppColor.Button.WhiteGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.DarkGray:
                    bg = StyleManager.AppColor.Button.DarkGray.Color;
                    fg = StyleManager.AppColor.Button.DarkGray.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Activated:
                    bg = StyleManager.AppColor.Button.Activated.Color;
                    fg = StyleManager.AppColor.Button.Activated.TextColor;
                    break;
            }
            // Colours are worked out first, but nothing is applied until InitTile has created the
            // button.
            if (_button == null)
            {
                return;
            }
            _button.Text = text;
            _button.SetColors(bg, fg);
        }
    }
}
