/*
 * Configures a list item tile for a thread message. It adds an attachment click callback that
 * takes an int, a black default player background, and play/resume and reset actions for media in
 * the tile.
 */
using System;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ThreadMessageTileConfiguration : ListItemTileConfiguration
    {
        #region Properties
        public Action<int> OnAttachmentClicked { get; set; }
        public ColorInfo PlayerBackgroundColor { get; set; } = AlreTor.BLL.Drawing.ColorInfo.Black;
        public Action TogglePlayResume { get; set; }
        public Action ResetPlayer { get; set; }
        #endregion

        #region Ctor(s)
        public ThreadMessageTileConfiguration(TileIdentifier identifier) : base(identifier)
        {

        }
        #endregion
    }
}
