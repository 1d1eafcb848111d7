/*
 * Configures a list item tile with a video player. It holds a background color that defaults to
 * black, a rounded corners flag, play/resume and reset actions, and callbacks for the player's
 * play, pause, resume, stop and unload events.
 */
using System;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class VideoPlayerListItemTileConfiguration : ListItemTileConfiguration
    {
        #region Ctor(s)
        /// <summary>
        /// Chains to the identifier constructor with VideoPlayerListItem.
        /// </summary>
        public VideoPlayerListItemTileConfiguration() : this(TileIdentifier.VideoPlayerListItem)
        {
        }
        #endregion

        public ColorInfo PlayerBackgroundColor { get; set; } = AlreTor.BLL.Drawing.ColorInfo.Black;
        public bool RoundedCorners { get; set; }
        public VideoPlayerListItemTileConfiguration(TileIdentifier tileIdentifier) : base(tileIdentifier)
        {
        }

        public Action TogglePlayResume { get; set; }
        public Action ResetPlayer { get; set; }

        /// <summary>
        /// Each player event callback receives the affected VideoReference and its
        /// VideoPlaybackStatus together as one named tuple.
        /// </summary>
        public Action<(VideoReference VideoReference, VideoPlaybackStatus Status)> PlayerOnPlay { get; set; }
        public Action<(VideoReference VideoReference, VideoPlaybackStatus Status)> PlayerOnPause { get; set; }
        public Action<(VideoReference VideoReference, VideoPlaybackStatus Status)> PlayerOnResume { get; set; }
        public Action<(VideoReference VideoReference, VideoPlaybackStatus Status)> PlayerOnStop { get; set; }
        public Action<(VideoReference VideoReference, VideoPlaybackStatus Status)> PlayerOnUnload { get; set; }
    }
}
