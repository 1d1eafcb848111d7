/*
 * List tile that holds a left and a right ButtonConfiguration in one tuple property, with top and
 * bottom padding.
 */
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class DualButtonTileConfiguration : ListItemTileConfiguration
    {
        public const string LeftButtonId = "left_button";
        public const string RightButtonId = "right_button";

        #region Properties
        public (ButtonConfiguration leftButton, ButtonConfiguration rightButton) ButtonConfigurations { get; set; }

        public int TopPadding { get; set; }
        public int BottomPadding { get; set; }
        #endregion

        #region ctor
        /// <summary>
        /// Fixes the tile identifier to DualButton, turns off the click effect and makes the tile
        /// background transparent. TopPadding comes from NumberExtensions.UIDimension(10), while
        /// BottomPadding stays at 0.
        /// </summary>
        public DualButtonTileConfiguration() : base(TileIdentifier.DualButton)
        {
            this.ShowVisualClickEffect = false;
            this.TileBackgroundColor = ColorInfo.Transparent;
            this.TopPadding = NumberExtensions.UIDimension(10);
        }
        #endregion
    }
}
