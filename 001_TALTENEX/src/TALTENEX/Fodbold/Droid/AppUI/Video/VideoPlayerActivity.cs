// Full-screen video player started by VideoUtils with the extras "url", "showSplash" and "startTime".
using Android.App;
using Android.OS;
using AndroidX.AppCompat.App;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Video
{
    [Activity]
    public class VideoPlayerActivity : AppCompatActivity
    {
        SSVideoView _videoView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var url = Intent.GetStringExtra("url");
            // A missing startTime extra gives 0; a missing or empty url leaves the player on its
            // black background with nothing loaded.
            var startTime = Intent.GetIntExtra("startTime", 0);

            _videoView = new SSVideoView(this);
            _videoView.PlayerBackgroundColor = Android.Graphics.Color.Black;
            SetContentView(_videoView);

            if (!string.IsNullOrEmpty(url))
            {
                _videoView.Set(new VideoReference(url, startTime));
            }
        }

        /// <summary>
        /// Playback pauses whenever the activity leaves the foreground; nothing here resumes it
        /// when the activity comes back.
        /// </summary>
        protected override void OnPause()
        {
            _videoView?.Pause();

            base.OnPause();
        }

        protected override void OnDestroy()
        {
            _videoView?.Unload();

            base.OnDestroy();
        }
    }
}
