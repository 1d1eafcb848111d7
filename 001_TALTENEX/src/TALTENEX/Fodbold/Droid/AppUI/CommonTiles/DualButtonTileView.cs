/*
 * Builds a list tile that shows two buttons side by side in one row and lets callers restyle them
 * or drive their activity spinners. InitTile creates both buttons from the configuration's pair of
 * button configurations and places them in a constraint layout split at a 50% guide. It also hands
 * spinner delegates back into those configurations. Update later replaces the text and colors of
 * both buttons, and FindActivityIndicatorHostView maps the host ids set during InitTile back to
 * the button views. Update and the spinner delegates use the button fields, so InitTile must run
 * before either of them.
 */
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class DualButtonTileView : ListItemTileView
    {
        /// <summary>
        /// Both buttons are created in InitTile, and Update, the spinner delegates and
        /// FindActivityIndicatorHostView all read them.
        /// </summary>
        private FDKButton rightButton;
        private FDKButton leftButton;

        public DualButtonTileView(Context context, DualButtonTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            // Item1 of the button configuration pair feeds the left button and Item2 the right one
            // throughout this method.
            var config = (DualButtonTileConfiguration)Configuration;
            var bConfig = config.ButtonConfigurations;
            base.InitTile();

            // A top padding of zero or less adds no spacer.
            if (config.TopPadding > 0)
            {
                StackView.AddSpacerView(config.TopPadding);
            }

            var buttonStack = new SSConstraintLayout(Context);
            StackView.Add(buttonStack);

            // A vertical guide at half the row width; both buttons are constrained to it, so each
            // gets one half of the row.
            int centerX = buttonStack.AddXGuideAtPercent(50, "x50p");

            leftButton = ButtonFactory.CreateButton(Context, bConfig.Item1);
            // These ids are the keys that FindActivityIndicatorHostView matches to return the
            // button as a spinner host.
            leftButton.ActivityIndicatorHostId = "left_button";
            buttonStack.Add(leftButton);

            rightButton = ButtonFactory.CreateButton(Context, bConfig.Item2);
            rightButton.ActivityIndicatorHostId = "right_button";
            buttonStack.Add(rightButton);

            // The row's height is taken from the right button's ActualHeight, while each button
            // below also keeps its own height constraint.
            buttonStack.SetLinearLayoutParameters(LP.MatchParent, rightButton.ActualHeight);

            // Each button runs from its outer edge to the center guide, inset by TileInnerSpacing
            // on both sides, so the gap between the buttons is twice that spacing. With a spacing
            // of 8, each button is 8 from the tile edge and the two buttons are 16 apart.
            new[] {
                    leftButton.ConstrainLeft(StyleManager.Dimension.TileInnerSpacing),
                    leftButton.ConstrainToGuide(ConstraintAnchor.Right, centerX, StyleManager.Dimension.TileInnerSpacing),
                    leftButton.ConstrainHeight(leftButton.ActualHeight),

                    rightButton.ConstrainRight(StyleManager.Dimension.TileInnerSpacing),
                    rightButton.ConstrainToGuide(ConstraintAnchor.Left, centerX, StyleManager.Dimension.TileInnerSpacing),
                    rightButton.ConstrainHeight(rightButton.ActualHeight)
            }.Activate();

            // Spinner-finished callbacks are copied from the configurations onto the buttons.
            leftButton.OnActivitySpinnerFinished = bConfig.Item1.OnActivitySpinnerFinished;
            rightButton.OnActivitySpinnerFinished = bConfig.Item2.OnActivitySpinnerFinished;
            
            // Handing these delegates back to the configurations lets whoever holds the
            // configuration start or stop each button's spinner later. They capture the button
            // fields, so the calls act on the buttons created above.
            bConfig.Item1.SetActivityProgressActive = (bool inProgress) => { leftButton.SetActivityInProgress(inProgress, true, bConfig.Item1.ActivityIndicatorAppearance, null); };
            bConfig.Item2.SetActivityProgressActive = (bool inProgress) => { rightButton.SetActivityInProgress(inProgress, true, bConfig.Item2.ActivityIndicatorAppearance, null); };
        }


        /// <summary>
        /// Sets both buttons' text and colors in one call. A style with no matching case keeps the
        /// fallback colors: CtaRed with white text on the left, GrassGreen with white text on the
        /// right.
        /// </summary>
        public void Update(string leftText, ButtonConfiguration.ColorStyle leftStyle, string rightText, ButtonConfiguration.ColorStyle rightStyle)
        {

            // Fallback colors for the left button, used when leftStyle matches none of the cases
            // below.
            var bgColorL = StyleManager.AppColor.CtaRed.Color;
            var fgColorL = StyleManager.AppColor.White.Color;

            switch (leftStyle)
            {
                case ButtonConfiguration.ColorStyle.Primary:
                    bgColorL = StyleManager.AppColor.Button.Primary.Color;
                    fgColorL = StyleManager.AppColor.Button.Primary.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Success:
                    bgColorL = StyleManager.AppColor.Button.Success.Color;
                    fgColorL = StyleManager.AppColor.Button.Success.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.White:
                    bgColorL = StyleManager.AppColor.Button.White.Color;
                    fgColorL = StyleManager.AppColor.Button.White.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.BlackGhost:
                    bgColorL = StyleManager.AppColor.Button.BlackGhost.Color;
                    fgColorL = StyleManager.AppColor.Button.BlackGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.WhiteGhost:
                    bgColorL = StyleManager.AppColor.Button.WhiteGhost.Color;
                    fgColorL = StyleManager.AppColor.Button.WhiteGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.DarkGray:
                    bgColorL = StyleManager.AppColor.Button.DarkGray.Color;
                    fgColorL = StyleManager.AppColor.Button.DarkGray.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Activated:
                    bgColorL = StyleManager.AppColor.Button.Activated.Color;
                    fgColorL = StyleManager.AppColor.Button.Activated.TextColor;
                    break;
            }
            leftButton.Text = leftText;
            leftButton.SetColors(bgColorL, fgColorL);

            // Fallback colors for the right button, different from the left button's fallback.
            var bgColorR = StyleManager.AppColor.GrassGreen.Color;
            var fgColorR = StyleManager.AppColor.White.Color;

            switch (rightStyle)
            {
                case ButtonConfiguration.ColorStyle.Primary:
                    bgColorR = StyleManager.AppColor.Button.Primary.Color;
                    fgColorR = StyleManager.AppColor.Button.Primary.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Success:
                    bgColorR = StyleManager.AppColor.Button.Success.Color;
                    fgColorR = StyleManager.AppColor.Button.Success.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.White:
                    bgColorR = StyleManager.AppColor.Button.White.Color;
                    fgColorR = StyleManager.AppColor.Button.White.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.BlackGhost:
                    bgColorR = StyleManager.AppColor.Button.BlackGhost.Color;
                    fgColorR = StyleManager.AppColor.Button.BlackGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.WhiteGhost:
                    bgColorR = StyleManager.AppColor.Button.WhiteGhost.Color;
                    fgColorR = StyleManager.AppColor.Button.WhiteGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.DarkGray:
                    bgColorR = StyleManager.AppColor.Button.DarkGray.Color;
                    fgColorR = StyleManager.AppColor.Button.DarkGray.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Activated:
                    bgColorR = StyleManager.AppColor.Button.Activated.Color;
                    fgColorR = StyleManager.AppColor.Button.Activated.TextColor;
                    break;
            }
            rightButton.Text = rightText;
            rightButton.SetColors(bgColorR, fgColorR);
        }


        /// <summary>
        /// Returns the button registered under the given spinner host id, or null for any id other
        /// than the two set in InitTile.
        /// </summary>
        protected override ViewGroup FindActivityIndicatorHostView(string targetViewIdentifier)
        {
            if (targetViewIdentifier == "left_button")
            {
                return leftButton;
            }
            if (targetViewIdentifier == "right_button")
            {
                return rightButton;
            }
            return null;
        }
    }
}
