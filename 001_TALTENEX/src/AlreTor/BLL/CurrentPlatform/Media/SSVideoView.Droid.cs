/*
 * Shows a video inside a constraint layout, using a Media3 ExoPlayer when the video reference asks
 * for the native player and otherwise a web view that loads a hosted YouTube frame URL. Set is the
 * entry point: it unloads any different previous video, then preloads the native player, shows a
 * thumbnail or placeholder, or prepares the web player. Play, Pause, Resume, Stop and Unload move
 * between states held in _isPlaying and _isPaused and report through the On* callbacks. The
 * players, the thumbnail view and the click layer are created lazily and kept in fields, and
 * Unload releases the native player so the next call rebuilds it. Taps go through a transparent
 * click layer whose handler, set through Clicked, is swapped as the view changes state.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.Utilities;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;

namespace AlreTor.BLL.CurrentPlatform.Media
{
    public class SSVideoView : SSConstraintLayout, IVideoPlayer
    {
        /// <summary>
        /// Created lazily by GetNativePlayer and released and nulled by Unload, so a null value
        /// means the next native call builds a fresh player for the current reference.
        /// </summary>
        Androidx.Media3.Exoplayer.IExoPlayer _nativePlayer;
        /// <summary>
        /// Shows _nativePlayer with its built-in controller disabled; it stays at alpha 0 until the
        /// first frame is rendered.
        /// </summary>
        Androidx.Media3.UI.PlayerView _nativePlayerView;
        /// <summary>
        /// Web player used only when the reference does not ask for the native player; GetWebView
        /// returns null otherwise.
        /// </summary>
        SSWebView _webView;
        ImageView _thumbnailImageView;
        VideoReference _videoReference;
        /// <summary>
        /// _isPlaying and _isPaused together give three states: playing, paused, or neither (never
        /// started, stopped or unloaded); TogglePlayPause branches on all three.
        /// </summary>
        bool _isPlaying;
        bool _isPaused;
        ImageView _overlayPlayButtonImageView;
        VideoPlaybackStatus _playbackStatus;
        Handler _trackPositionHandler;
        /// <summary>
        /// Covers the player area in PlayerBackgroundColor until HandleFirstFrameReady fades it
        /// out; Set makes it opaque again for each video.
        /// </summary>
        FrameLayout _overlayLoadingPlaceholderView;
        /// <summary>
        /// Transparent layer that catches taps over the whole view; it exists only while a Clicked
        /// handler is set.
        /// </summary>
        FrameLayout _clickView;
        Action<VideoReference> _clicked;

        public bool IsPaused => _isPaused;

        public bool PictureInPictureEnabled { get; set; }
        public SizeF FixedSize { get; set; }
        public Action<(VideoReference video, VideoPlaybackStatus playbackStatus)> OnUnload { get; set; }
        public Action<(VideoReference video, VideoPlaybackStatus playbackStatus)> OnPlay { get; set; }
        public Action<(VideoReference video, VideoPlaybackStatus playbackStatus)> OnPause { get; set; }
        public Action<(VideoReference video, VideoPlaybackStatus playbackStatus)> OnResume { get; set; }
        public Action<(VideoReference video, VideoPlaybackStatus playbackStatus)> OnStop { get; set; }
        public Action PlayerWasTouched { get; set; }
        public Android.Graphics.Color PlayerBackgroundColor { get; set; }

        /// <summary>
        /// Setting a handler creates and attaches the click layer if it is missing; setting null
        /// detaches and disposes it, but only when the layer is currently attached.
        /// </summary>
        public Action<VideoReference> Clicked
        {
            get => _clicked;
            set
            {
                _clicked = value;

                if (_clicked == null)
                {
                    if (_clickView != null && _clickView.Parent != null)
                    {
                        _clickView.Click -= HandleClick;
                        _clickView.RemoveFromSuperview();
                        _clickView.Dispose();
                        _clickView = null;
                    }
                }
                else if (_clickView == null)
                {
                    _clickView = new FrameLayout(Context);
                    Add(_clickView);
                    _clickView.FillLayout();
                    _clickView.Click += HandleClick;
                }
            }
        }

        /// <summary>
        /// False while no video is set, so Pause and Unload take their web-view branch before the
        /// first Set.
        /// </summary>
        bool IsNativePlayer => _videoReference != null && _videoReference.UseNativePlayer;

        bool AutoPreloadInNativePlayer
        {
            get
            {
                if (_videoReference != null &&_videoReference.Settings is StandardVideoSettings standardVideoSettings)
                    return standardVideoSettings.AutoLoad;
                return false;
            }
        }

        /// <summary>
        /// Needs both flags: AutoPlay must be true and AutoLoad is then returned, so AutoPlay true
        /// with AutoLoad false gives false.
        /// </summary>
        bool AutoPlayInNativePlayer
        {
            get
            {
                if (_videoReference != null && _videoReference.Settings is StandardVideoSettings standardVideoSettings && standardVideoSettings.AutoPlay.IsTrue())
                    return standardVideoSettings.AutoLoad;
                return false;
            }
        }

        /// <summary>
        /// Builds the fixed overlays: a 70 px play button centred in the view, then a loading
        /// placeholder filling the whole view, added after the button.
        /// </summary>
        public SSVideoView(Context context) : base(context)
        {
            _overlayPlayButtonImageView = new ImageView(context);
            _overlayPlayButtonImageView.SetImageDrawable(SSLib.AppResources.GetSSVideoPlayCenterImage());
            Add(_overlayPlayButtonImageView);
            ANLayoutConstraints.Activate(new[]
            {
                _overlayPlayButtonImageView.ConstrainSize(70.Px()),
                _overlayPlayButtonImageView.ConstrainCenter()
            });
            _overlayLoadingPlaceholderView = new FrameLayout(context);
            _overlayLoadingPlaceholderView.SetBackgroundColor(PlayerBackgroundColor);
            Add(_overlayLoadingPlaceholderView);
            _overlayLoadingPlaceholderView.FillLayout();
        }

        void Trace(string message)
        {
            System.SSLogger.Log($"SSVideoView :: {message}");
        }

        void HandleClick(object sender, EventArgs args)
        {
            _clicked?.Invoke(_videoReference);
        }

        /// <summary>
        /// Acts only for native-player videos: playing pauses, paused resumes, and neither starts
        /// playback; web videos are left unchanged.
        /// </summary>
        public void TogglePlayPause()
        {
            Trace("TogglePlayPause");
            if (_videoReference.UseNativePlayer)
            {
                if (_isPlaying)
                    Pause();
                else if (_isPaused)
                    Resume();
                else
                    Play();
            }
        }

        public void Reset()
        {
            Trace("Reset");
        }

        /// <summary>
        /// Releases the position handler when the view leaves its parent; the players themselves
        /// are released only by Unload.
        /// </summary>
        protected override void RemovedFromSuperview()
        {
            base.RemovedFromSuperview();

            _trackPositionHandler?.Dispose();
            _trackPositionHandler = null;
        }

        /// <summary>
        /// Returns early only when there is no image view yet and nothing to show; with an existing
        /// view a null image clears it. The thumbnail is brought to the front, then the click layer
        /// above it, then the play button on top of both.
        /// </summary>
        void ShowThumbnailImage(Drawable image)
        {
            Trace("ShowThumbnailImage");
            if (_thumbnailImageView == null && image == null)
                return;
            if (_thumbnailImageView == null)
            {
                _thumbnailImageView = new ImageView(Context);
                _thumbnailImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                Add(_thumbnailImageView);
                _thumbnailImageView.FillLayout();
            }
            _thumbnailImageView.SetImageDrawable(image);
            _thumbnailImageView.BringToFront();
            _thumbnailImageView.Show();
            _clickView?.BringToFront();
            ShowOverlayPlayControl();
        }

        /// <summary>
        /// Same layering as the Drawable overload, for bitmaps; LoadPlaceholderImage and
        /// LoadYouTubeThumbnailImage pass a null Bitmap here to clear an existing thumbnail.
        /// </summary>
        void ShowThumbnailImage(Bitmap image)
        {
            Trace("ShowThumbnailImage");
            if (_thumbnailImageView == null && image == null)
                return;

            if (_thumbnailImageView == null)
            {
                _thumbnailImageView = new ImageView(Context);
                _thumbnailImageView.SetScaleType(ImageView.ScaleType.CenterCrop);
                Add(_thumbnailImageView);
                _thumbnailImageView.FillLayout();
            }
            _thumbnailImageView.SetImageBitmap(image);
            _thumbnailImageView.BringToFront();
            _thumbnailImageView.Show();
            _clickView?.BringToFront();
            ShowOverlayPlayControl();
        }

        (Androidx.Media3.Exoplayer.IExoPlayer player, Androidx.Media3.UI.PlayerView playerView)? GetNativePlayer()
        {
            if (_videoReference == null)
                return null;
            if (_nativePlayer == null)
            {
                _nativePlayer = new Androidx.Media3.Exoplayer.IExoPlayer.Builder(Context).Build();
                _nativePlayer.AddListener(new VideoPlayerListener(HandleFirstFrameReady));
                _nativePlayer.SetMediaItem(Androidx.Media3.Common.MediaItem.FromUri(_videoReference.Reference.ToString()));
                _nativePlayer.Prepare();
            }
            if (_nativePlayerView == null)
            {
                _nativePlayerView = new Androidx.Media3.UI.PlayerView(Context);
                _nativePlayerView.UseController = false;
                // Index 0 puts the player view first among the children, before the thumbnail,
                // overlays and click layer.
                Add(_nativePlayerView, 0);
                // A positive FixedSize pins the view to the top-left corner with that exact width
                // and height, for example 320 by 180; a zero or negative width or height falls
                // back to full width and content height.
                if (FixedSize.Width > 0 && FixedSize.Height > 0)
                {
                    ANLayoutConstraints.Activate(new[]
                    {
                        _nativePlayerView.ConstrainTop(),
                        _nativePlayerView.ConstrainLeft(),
                        _nativePlayerView.ConstrainWidth(FixedSize.Width.ToInt()),
                        _nativePlayerView.ConstrainHeight(FixedSize.Height.ToInt()),
                        _nativePlayerView.ConstrainAlpha(0)
                    });
                }
                else
                {
                    ANLayoutConstraints.Activate(new[]
                    {
                        _nativePlayerView.ConstrainFillWidth(),
                        _nativePlayerView.ConstrainWrapHeight(),
                        _nativePlayerView.ConstrainAlpha(0)
                    });
                }
                _nativePlayerView.Player = _nativePlayer;
            }
            return (_nativePlayer, _nativePlayerView);
        }

        void WirePlayer()
        {
        }

        void UnwirePlayer()
        {
        }

        /// <summary>
        /// Called by the listener when the first frame is drawn: reveals the player view and fades
        /// out the loading placeholder.
        /// </summary>
        void HandleFirstFrameReady()
        {;
            System.SSLogger.Log("ready");
            _nativePlayerView.Alpha = 1;
            _overlayLoadingPlaceholderView.FadeAlphaTo(0);
        }

        void HandlePlayerTouch(object sender, EventArgs e)
        {
            if (e is View.TouchEventArgs touchEventArgs && touchEventArgs.Event.Action == MotionEventActions.Down)
                PlayerWasTouched?.Invoke();
        }

        void HandleCompletion (object sender, EventArgs e)
        {
        }

        void HandlePrepared(object sender, EventArgs e)
        {
            if (_isPlaying)
                return;
            if (AutoPlayInNativePlayer)
            {
                _isPlaying = true;
                Play();
            }
            else
                Pause(rewind:true);
        }

        void HandlePlaybackProgress(int timeMS)
        {
        }

        /// <summary>
        /// Asks for a placeholder image for the reference URL when no thumbnail is cached and
        /// stores it on the reference, so a later Set reuses it.
        /// </summary>
        void LoadPlaceholderImage()
        {
            Trace("LoadPlaceholderImage");
            if (_videoReference.ThumbnailImage == null)
            {
                _videoReference.ThumbnailImage = SSLib.AppResources.GetSSVideoPlayerPlaceholderImage(_videoReference.ReferenceUrl);
            }
            if (_videoReference.ThumbnailImage is Drawable drawable)
                ShowThumbnailImage(drawable);
            else
                ShowThumbnailImage((Bitmap)null);
            // One-shot handler: the first tap starts playback and then clears Clicked, which
            // removes the click layer.
            Clicked = (videoRef) =>
            {
                Play();
                Clicked = null;
            };
        }

        /// <summary>
        /// Re-adds the play button with its 70 px centred constraints if it has been detached, then
        /// shows it and brings it to the front.
        /// </summary>
        void ShowOverlayPlayControl()
        {
            if (_overlayPlayButtonImageView.Parent == null)
            {
                Add(_overlayPlayButtonImageView);
                ANLayoutConstraints.Activate(new[]
                {
                    _overlayPlayButtonImageView.ConstrainSize(70.Px()),
                    _overlayPlayButtonImageView.ConstrainCenter()
                });
            }
            _overlayPlayButtonImageView.Show();
            _overlayPlayButtonImageView.BringToFront();
        }

        void HideOverlayPlayControl()
        {
            _overlayPlayButtonImageView.Hide();
        }

        void TrackPosition()
        {
            if (!_isPlaying)
                return;
        }

        /// <summary>
        /// Creates the web view on first use with media autoplay allowed without a user gesture and
        /// multiple windows turned off, fills the view with it and keeps the click layer above it.
        /// </summary>
        SSWebView GetWebView()
        {
            if (IsNativePlayer)
                return null;
            if (_webView == null)
            {
                _webView = new SSWebView(Context);
                _webView.Settings.MediaPlaybackRequiresUserGesture = false;
                _webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
                _webView.Settings.SetSupportMultipleWindows(false);
                _webView.SetWebChromeClient(new WebChromeClient());
                Add(_webView);
                _webView.FillLayout();
                _clickView?.BringToFront();
            }
            return _webView;
        }

        /// <summary>
        /// In image mode, YouTube references load their thumbnail asynchronously and other
        /// references show the cached Drawable or Bitmap, if any. In player mode the frame URL is
        /// loaded at once.
        /// </summary>
        void PrepareYouTubePlayer()
        {
            Trace("PrepareYouTubePlayer");
            if (_videoReference.InitialDisplay == VideoDisplayMode.Image)
            {
                if (CommonVideoUtils.IsYouTubeVideo(_videoReference.Reference))
                    LoadYouTubeThumbnailImage();
                else if (_videoReference.ThumbnailImage is Drawable drawable)
                    ShowThumbnailImage(drawable);
                else if (_videoReference.ThumbnailImage is Bitmap bitmap)
                    ShowThumbnailImage(bitmap);
            }
            else
            {
                GetWebView()?.With(x =>
                {
                    x.BringToFront();
                    x.Show();
                    // Cookies are disabled only around the LoadSource call and restored right
                    // after.
                    VideoUtils.DisableCookies();
                    x.LoadSource(new WebViewSource(SSLib.AppResources.GetSelfHostedYoutubeVideoFrameUrl(_videoReference.ReferenceUrl)));
                    VideoUtils.RestoreCookies();
                });
            }
        }

        /// <summary>
        /// Runs as async void, so callers do not wait for it and the thumbnail appears once the
        /// download completes.
        /// </summary>
        async void LoadYouTubeThumbnailImage()
        {
            Trace("LoadYouTubeThumbnailImage");
            if (_videoReference.ThumbnailImage == null)
            {
                // The fetched result is cached on the reference, so it is downloaded only once per
                // reference.
                _videoReference.ThumbnailImage = await CommonVideoUtils.GetYouTubeThumbnail((string)_videoReference.Reference);
            }
            // Raw bytes are converted once and the Bitmap is stored back, so later calls skip the
            // conversion.
            if (_videoReference.ThumbnailImage is byte[] imageData)
            {
                _videoReference.ThumbnailImage = imageData.ToBitmap();
            }
            if (_videoReference.ThumbnailImage is Bitmap bitmap)
                ShowThumbnailImage(bitmap);
            else
                ShowThumbnailImage((Bitmap)null);
            // Same one-shot tap-to-play handler as LoadPlaceholderImage.
            Clicked = (videoRef) =>
            {
                Play();
                Clicked = null;
            };
        }

        public void Rewind()
        {
        }

        /// <summary>
        /// A null video is ignored. When the reference and identifier both match the current video,
        /// only StartTime is copied and the loaded player is kept. Otherwise the old video is
        /// unloaded before the new one is stored, so Unload still reports the old reference.
        /// </summary>
        public void Set(VideoReference video)
        {
            if (video == null)
                return;
            if (video != null && _videoReference != null && _videoReference.Reference == video.Reference && _videoReference.Identifier == video.Identifier)
                _videoReference.StartTime = video.StartTime;
            else
            {
                Unload();
                _videoReference = video;
            }
            // The placeholder is reset to opaque for every Set so nothing shows until a new first
            // frame is rendered.
            _overlayLoadingPlaceholderView.SetBackgroundColor(PlayerBackgroundColor);
            _overlayLoadingPlaceholderView.Alpha = 1;
            if (_videoReference.UseNativePlayer)
            {
                // The player is built right away only when AutoLoad is on and the initial display
                // is the player; otherwise a placeholder is shown and loading waits for a tap.
                if (AutoPreloadInNativePlayer && (_videoReference.InitialDisplay == VideoDisplayMode.Player))
                    GetNativePlayer()?.With(x =>
                    {
                        // StartTime is multiplied by 1000 for SeekTo, which takes milliseconds: a
                        // StartTime of 2.5 seeks to 2500. A negative StartTime skips the seek.
                        if (_videoReference.StartTime >= 0)
                        {
                            x.player.SeekTo((long)(_videoReference.StartTime * 1000));
                            git(x.player);
                        }
                        else
                            git(x.player);
                    });
                else
                    LoadPlaceholderImage();
            }
            else
                PrepareYouTubePlayer();
        }

        /// <summary>
        /// For native videos the thumbnail and play button are hidden and playback starts; the
        /// player view still waits for the first frame to become visible. For web videos the frame
        /// URL is reloaded each time, with AutoPlay forced on for YouTube settings.
        /// </summary>
        void Play()
        {
            Trace("Play");
            if (_videoReference != null)
            {
                if (_videoReference.UseNativePlayer)
                    GetNativePlayer()?.With(x =>
                    {
                        _thumbnailImageView?.Hide();
                        x.player.Play();
                        HideOverlayPlayControl();
                    });
                else
                    GetWebView()?.With(x =>
                    {
                        if (_videoReference.Settings is YouTubeVideoSettings youTubeVideoSettings)
                            youTubeVideoSettings.AutoPlay = true;
                        _thumbnailImageView?.Hide();
                        x.BringToFront();
                        x.Show();
                        VideoUtils.DisableCookies();
                        x.LoadSource(new WebViewSource(SSLib.AppResources.GetSelfHostedYoutubeVideoFrameUrl(_videoReference.ReferenceUrl)));
                        VideoUtils.RestoreCookies();
                    });
                _isPlaying = true;
                _isPaused = false;
            }
            // OnPlay is invoked even when no video is set, in which case it receives a null
            // reference.
            OnPlay?.Invoke((_videoReference, _playbackStatus));
        }

        public void Pause()
        {
            Pause(false);
        }

        /// <summary>
        /// With the native player, nothing happens, not even the overlay, if the player has not
        /// been created. With the web player the page is unloaded and hidden, so playback restarts
        /// on Resume by preparing the YouTube player again.
        /// </summary>
        public void Pause(bool rewind)
        {
            Trace("Pause");
            if (IsNativePlayer)
            {
                if (_nativePlayer == null)
                    return;
                _isPlaying = false;
                _isPaused = true;
                _nativePlayer?.With(x =>
                {
                    if (x != null) x.Pause();
                    if (rewind) Rewind();
                });
            }
            else
            {
                _isPlaying = false;
                _isPaused = true;
                GetWebView()?.With(x =>
                {
                    x.Unload();
                    x.Hide();
                });
            }
            ShowOverlayPlayControl();
        }

        /// <summary>
        /// A paused native player continues from its position; one that is not paused goes through
        /// Play. Web videos are prepared again through PrepareYouTubePlayer, which in image mode
        /// shows the thumbnail instead of playing.
        /// </summary>
        public void Resume()
        {
            Trace("Resume");
            if (_videoReference.UseNativePlayer)
                GetNativePlayer()?.With(x =>
                {
                    if (_isPaused)
                    {
                        x.player.Play();
                        HideOverlayPlayControl();
                        _isPlaying = true;
                    }
                    else
                        Play();
                });
            else
                PrepareYouTubePlayer();
            _isPaused = false;
        }

        /// <summary>
        /// A playing native player is paused first, then Unload releases it, so the next Play
        /// builds a new player from the start. When the native player is not playing, GetWebView
        /// returns null and this step does nothing.
        /// </summary>
        public void Stop()
        {
            Trace("Stop");
            if (_videoReference != null && _videoReference.UseNativePlayer && _isPlaying)
            {
                GetNativePlayer()?.With(x =>
                {
                    x.player.Pause();
                });
            }
            else
                GetWebView()?.With(x =>
                {
                    x.Unload();
                    x.Hide();
                });
            Unload();
            ShowOverlayPlayControl();
            _isPlaying = false;
            _isPaused = false;
            // After a stop, a tap opens the video through VideoUtils when its standard settings
            // forbid inline play, passing the full-screen splash option, and otherwise plays
            // inline. This handler stays in place after it runs.
            Clicked = (videoRef) =>
            {
                if (videoRef != null && videoRef.Settings is StandardVideoSettings videoSettings && !videoSettings.AllowInlinePlay)
                    VideoUtils.PlayVideoFromReference(Context, videoRef, videoSettings.FullScreenSplashImageEnabled);
                else
                    Play();
            };
        }

        /// <summary>
        /// Tears down the native player in order: stop it, detach it from its view, remove and
        /// dispose the view, then release and dispose the player. For web videos the page is
        /// unloaded and hidden instead.
        /// </summary>
        public void Unload()
        {
            Trace("Unload");
            if (IsNativePlayer)
            {
                if (_nativePlayer != null)
                {
                    _nativePlayer.Stop();
                    _nativePlayerView.Player = null;
                    _nativePlayerView.Touch -= HandlePlayerTouch;
                    _nativePlayerView.RemoveFromSuperview();
                    _nativePlayerView.Dispose();
                    _nativePlayerView = null;
                    _nativePlayer.Release();
                    _nativePlayer.Dispose();
                    _nativePlayer = null;
                }
            }
            else
                GetWebView()?.With(x =>
                {
                    x.Unload();
                    x.Hide();
                });
            _isPlaying = false;
            _isPaused = false;
            // OnUnload receives the reference and status before the status is cleared.
            OnUnload?.Invoke((_videoReference, _playbackStatus));
            _playbackStatus = null;
        }

        /// <summary>
        /// Called after the optional seek in Set: AutoPlay true starts playback through Play,
        /// otherwise Pause(false) shows the play button over the paused player.
        /// </summary>
        void git(Androidx.Media3.Exoplayer.IExoPlayer player)
        {
            if (player != null)
            {
                if (_videoReference.Settings.AutoPlay.IsTrue())
                    Play();
                else
                    Pause(false);
            }
        }

        /// <summary>
        /// Media3 listener whose callbacks are empty except OnRenderedFirstFrame, which forwards to
        /// the action given to the constructor.
        /// </summary>
        class VideoPlayerListener : Java.Lang.Object, Androidx.Media3.Common.IPlayer.IListener
        {
            Action _onRenderedFirstFrame;

            public VideoPlayerListener(Action onRenderedFirstFrame)
            {
                _onRenderedFirstFrame = onRenderedFirstFrame;
            }

            public void OnAudioAttributesChanged(Androidx.Media3.Common.AudioAttributes audioAttributes)
            {
            }

            public void OnAudioSessionIdChanged(int audioSessionId)
            {
            }

            public void OnAvailableCommandsChanged(Androidx.Media3.Common.IPlayer.Commands availableCommands)
            {
            }

            public void OnCues(Androidx.Media3.Common.Text.CueGroup cueGroup)
            {
            }

            public void OnDeviceInfoChanged(Androidx.Media3.Common.DeviceInfo deviceInfo)
            {
            }

            public void OnDeviceVolumeChanged(int volume, bool muted)
            {
            }

            public void OnEvents(Androidx.Media3.Common.IPlayer player, Androidx.Media3.Common.IPlayer.Events events)
            {
            }

            public void OnIsLoadingChanged(bool isLoading)
            {
            }

            public void OnIsPlayingChanged(bool isPlaying)
            {
            }

            public void OnLoadingChanged(bool isLoading)
            {
            }

            public void OnMaxSeekToPreviousPositionChanged(long maxSeekToPreviousPositionMs)
            {
            }

            public void OnMediaItemTransition(Androidx.Media3.Common.MediaItem mediaItem, int reason)
            {
            }

            public void OnMediaMetadataChanged(Androidx.Media3.Common.MediaMetadata mediaMetadata)
            {
            }

            public void OnMetadata(Androidx.Media3.Common.Metadata metadata)
            {
            }

            public void OnPlaybackParametersChanged(Androidx.Media3.Common.PlaybackParameters playbackParameters)
            {
            }

            public void OnPlaybackStateChanged(int playbackState)
            {
            }

            public void OnPlaybackSuppressionReasonChanged(int playbackSuppressionReason)
            {
            }

            public void OnPlayerError(Androidx.Media3.Common.PlaybackException error)
            {
            }

            public void OnPlayerErrorChanged(Androidx.Media3.Common.PlaybackException error)
            {
            }

            public void OnPlayerStateChanged(bool playWhenReady, int playbackState)
            {
            }

            public void OnPlaylistMetadataChanged(Androidx.Media3.Common.MediaMetadata mediaMetadata)
            {
            }

            public void OnPlayWhenReadyChanged(bool playWhenReady, int reason)
            {
            }

            public void OnPositionDiscontinuity(int reason)
            {
            }

            /// <summary>
            /// Media3 raises this when the first video frame is drawn; GetNativePlayer passes
            /// HandleFirstFrameReady as the action.
            /// </summary>
            public void OnRenderedFirstFrame()
            {
                _onRenderedFirstFrame?.Invoke();
            }

            public void OnRepeatModeChanged(int repeatMode)
            {
            }

            public void OnSeekBackIncrementChanged(long seekBackIncrementMs)
            {
            }

            public void OnSeekForwardIncrementChanged(long seekForwardIncrementMs)
            {
            }

            public void OnShuffleModeEnabledChanged(bool shuffleModeEnabled)
            {
            }

            public void OnSkipSilenceEnabledChanged(bool skipSilenceEnabled)
            {
            }

            public void OnSurfaceSizeChanged(int width, int height)
            {
            }

            public void OnTimelineChanged(Androidx.Media3.Common.Timeline timeline, int reason)
            {
            }

            public void OnTracksChanged(Androidx.Media3.Common.Tracks tracks)
            {
            }

            public void OnTrackSelectionParametersChanged(Androidx.Media3.Common.TrackSelectionParameters parameters)
            {
            }

            public void OnVideoSizeChanged(Androidx.Media3.Common.VideoSize videoSize)
            {
            }

            public void OnVolumeChanged(float volume)
            {
            }
        }
    }
}
