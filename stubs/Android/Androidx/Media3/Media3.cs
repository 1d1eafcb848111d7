// Plain stand-in (stubs/) for the Media3 player binding (namespace spelled as that binding spells it): the player keeps its
// media item, position and play state and tells its listeners when these change; nothing decodes or renders, so no frame is ever rendered.
using System.Collections.Generic;

namespace Androidx.Media3.Common
{
    public partial class MediaItem : Java.Lang.Object
    {
        MediaItem(string uri) { Uri = uri; }

        public string Uri { get; }

        public static MediaItem FromUri(string uri) => new MediaItem(uri);

        public static MediaItem FromUri(global::Android.Net.Uri uri) => new MediaItem(uri?.ToString());
    }

    public partial class AudioAttributes : Java.Lang.Object { }
    public partial class DeviceInfo : Java.Lang.Object { }
    public partial class MediaMetadata : Java.Lang.Object { }
    public partial class Metadata : Java.Lang.Object { }
    public partial class PlaybackParameters : Java.Lang.Object { }
    public partial class Timeline : Java.Lang.Object { }
    public partial class Tracks : Java.Lang.Object { }
    public partial class TrackSelectionParameters : Java.Lang.Object { }
    public partial class VideoSize : Java.Lang.Object { }

    public partial class PlaybackException : Java.Lang.Exception
    {
        public PlaybackException(string message) : base(message) { }
    }

    public partial interface IPlayer : global::Android.Runtime.IJavaObject
    {
        public const int StateIdle = 1;
        public const int StateBuffering = 2;
        public const int StateReady = 3;
        public const int StateEnded = 4;

        bool IsPlaying { get; }
        long CurrentPosition { get; }
        int PlaybackState { get; }
        void AddListener(IListener listener);
        void RemoveListener(IListener listener);
        void SetMediaItem(MediaItem mediaItem);
        void Prepare();
        void Play();
        void Pause();
        void Stop();
        void SeekTo(long positionMs);
        void Release();

        public partial class Commands : Java.Lang.Object { }
        public partial class Events : Java.Lang.Object { }

        public partial interface IListener : global::Android.Runtime.IJavaObject
        {
            void OnAudioAttributesChanged(AudioAttributes audioAttributes) { }
            void OnAudioSessionIdChanged(int audioSessionId) { }
            void OnAvailableCommandsChanged(Commands availableCommands) { }
            void OnCues(Text.CueGroup cueGroup) { }
            void OnDeviceInfoChanged(DeviceInfo deviceInfo) { }
            void OnDeviceVolumeChanged(int volume, bool muted) { }
            void OnEvents(IPlayer player, Events events) { }
            void OnIsLoadingChanged(bool isLoading) { }
            void OnIsPlayingChanged(bool isPlaying) { }
            void OnLoadingChanged(bool isLoading) { }
            void OnMaxSeekToPreviousPositionChanged(long maxSeekToPreviousPositionMs) { }
            void OnMediaItemTransition(MediaItem mediaItem, int reason) { }
            void OnMediaMetadataChanged(MediaMetadata mediaMetadata) { }
            void OnMetadata(Metadata metadata) { }
            void OnPlaybackParametersChanged(PlaybackParameters playbackParameters) { }
            void OnPlaybackStateChanged(int playbackState) { }
            void OnPlaybackSuppressionReasonChanged(int playbackSuppressionReason) { }
            void OnPlayerError(PlaybackException error) { }
            void OnPlayerErrorChanged(PlaybackException error) { }
            void OnPlayerStateChanged(bool playWhenReady, int playbackState) { }
            void OnPlaylistMetadataChanged(MediaMetadata mediaMetadata) { }
            void OnPlayWhenReadyChanged(bool playWhenReady, int reason) { }
            void OnPositionDiscontinuity(int reason) { }
            void OnRenderedFirstFrame() { }
            void OnRepeatModeChanged(int repeatMode) { }
            void OnSeekBackIncrementChanged(long seekBackIncrementMs) { }
            void OnSeekForwardIncrementChanged(long seekForwardIncrementMs) { }
            void OnShuffleModeEnabledChanged(bool shuffleModeEnabled) { }
            void OnSkipSilenceEnabledChanged(bool skipSilenceEnabled) { }
            void OnSurfaceSizeChanged(int width, int height) { }
            void OnTimelineChanged(Timeline timeline, int reason) { }
            void OnTracksChanged(Tracks tracks) { }
            void OnTrackSelectionParametersChanged(TrackSelectionParameters parameters) { }
            void OnVideoSizeChanged(VideoSize videoSize) { }
            void OnVolumeChanged(float volume) { }
        }
    }
}

namespace Androidx.Media3.Common.Text
{
    public partial class CueGroup : Java.Lang.Object { }
}

namespace Androidx.Media3.Exoplayer
{
    using Androidx.Media3.Common;

    public partial interface IExoPlayer : IPlayer
    {
        public sealed partial class Builder : Java.Lang.Object
        {
            public Builder(global::Android.Content.Context context) { }

            public IExoPlayer Build() => new ExoPlayer();
        }
    }

    sealed class ExoPlayer : Java.Lang.Object, IExoPlayer
    {
        readonly List<IPlayer.IListener> listeners = new List<IPlayer.IListener>();
        MediaItem mediaItem;

        public bool IsPlaying { get; private set; }
        /// <summary>
        /// Never advances during play: only SetMediaItem and SeekTo change it.
        /// </summary>
        public long CurrentPosition { get; private set; }
        public int PlaybackState { get; private set; } = IPlayer.StateIdle;

        public void AddListener(IPlayer.IListener listener) => listeners.Add(listener);
        public void RemoveListener(IPlayer.IListener listener) => listeners.Remove(listener);

        public void SetMediaItem(MediaItem item)
        {
            mediaItem = item;
            CurrentPosition = 0;
            foreach (var l in listeners.ToArray())
                l.OnMediaItemTransition(item, 3);
        }

        void SetState(int state)
        {
            if (PlaybackState == state)
                return;
            PlaybackState = state;
            foreach (var l in listeners.ToArray())
                l.OnPlaybackStateChanged(state);
        }

        void SetPlaying(bool playing)
        {
            if (IsPlaying == playing)
                return;
            IsPlaying = playing;
            foreach (var l in listeners.ToArray())
                l.OnIsPlayingChanged(playing);
        }

        /// <summary>
        /// Goes straight to ready at once, where ExoPlayer passes through buffering and reports the
        /// change later.
        /// </summary>
        public void Prepare() => SetState(mediaItem == null ? IPlayer.StateIdle : IPlayer.StateReady);
        /// <summary>
        /// Does nothing unless the player is already ready, where ExoPlayer sets play-when-ready so
        /// play starts once prepared.
        /// </summary>
        public void Play() => SetPlaying(PlaybackState == IPlayer.StateReady);
        public void Pause() => SetPlaying(false);
        /// <summary>
        /// No listener hears of the seek here, and the position has no upper bound.
        /// </summary>
        public void SeekTo(long positionMs) => CurrentPosition = System.Math.Max(0, positionMs);

        public void Stop()
        {
            SetPlaying(false);
            SetState(IPlayer.StateIdle);
        }

        public void Release()
        {
            Stop();
            listeners.Clear();
        }
    }
}

namespace Androidx.Media3.UI
{
    public partial class PlayerView : global::Android.Widget.FrameLayout
    {
        public PlayerView(global::Android.Content.Context context) : base(context) { }

        public PlayerView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Only stored: no video output or controls are set up, as Media3's PlayerView does.
        /// </summary>
        public Androidx.Media3.Common.IPlayer Player { get; set; }

        public bool UseController { get; set; } = true;
    }
}
