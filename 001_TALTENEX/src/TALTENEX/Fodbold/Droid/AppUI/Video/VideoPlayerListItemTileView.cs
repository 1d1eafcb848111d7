// List tile with a video player at its top; the tile's payload, when a VideoReference, is the video.
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Video
{
    public class VideoPlayerListItemTileView : ListItemTileView
    {
        public SSVideoView VideoView { get; private set; }

        /// <summary>
        /// Null when the tile was given some other configuration type; InitTile then builds the
        /// player with its default colour and no callbacks.
        /// </summary>
        VideoPlayerListItemTileConfiguration VideoConfiguration => Configuration as VideoPlayerListItemTileConfiguration;

        public VideoPlayerListItemTileView(Context context, VideoPlayerListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            base.InitTile();

            // Returns early once a player exists, so a repeated InitTile never adds a second
            // player.
            if (VideoView != null)
                return;

            var config = VideoConfiguration;

            VideoView = new SSVideoView(Context);
            if (config != null)
            {
                VideoView.PlayerBackgroundColor = config.PlayerBackgroundColor.NativeColor();
                VideoView.OnPlay = config.PlayerOnPlay;
                VideoView.OnPause = config.PlayerOnPause;
                VideoView.OnResume = config.PlayerOnResume;
                VideoView.OnStop = config.PlayerOnStop;
                VideoView.OnUnload = config.PlayerOnUnload;
                // The wiring goes both ways: the configuration's callbacks are handed to the
                // player, and the configuration gets the player's TogglePlayPause and Reset, so
                // code holding only the configuration can drive the player.
                config.TogglePlayResume = VideoView.TogglePlayPause;
                config.ResetPlayer = VideoView.Reset;
            }
            ContentView.Add(VideoView);

            // The player keeps a 16:9 frame across the tile's width.
            var width = Screen.Width - (CellPadding.Left + CellPadding.Right);
            // The height is the inner width times 9/16 in integer arithmetic: a 1080 px screen
            // with 16 px padding on each side gives 1048, and 1048 * 9 / 16 = 589.
            ANLayoutConstraints.Activate(
                VideoView.ConstrainTop(),
                VideoView.ConstrainFillWidth(),
                VideoView.ConstrainHeight(width * 9 / 16)
            );
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // Only a ListItemModel whose payload is a VideoReference changes the player; any other
            // data leaves the video that was already set.
            if (data is ListItemModel item && item.Payload is VideoReference video)
            {
                UpdateVideoPlayer(video);
            }
        }

        /// <summary>
        /// Relies on InitTile having created VideoView; a null video leaves the player as it was.
        /// </summary>
        protected void UpdateVideoPlayer(VideoReference video)
        {
            if (video == null)
                return;

            VideoView.Set(video);
        }
    }
}
