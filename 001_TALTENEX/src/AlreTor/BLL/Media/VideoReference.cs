/*
 * Describes a video to play: a reference, usually a URL, with its kind, start time, duration, end
 * behavior and player settings. Assigning Reference reruns detection. Detection turns native
 * playback on for known formats and picks YouTube or standard settings from the URL, so Settings
 * or InitialDisplay set before Reference can be overwritten. Each instance gets an identifier
 * built from a new GUID at construction.
 */
using System;
using AlreTor.BLL.Utilities;

namespace AlreTor.BLL.Media
{
    public class VideoReference
    {
        public enum ReferenceType
        {
            RemoteUrl,
            EmbeddedResource
        }

        public enum VideoEndBehavior
        {
            Pause,
            Stop,
            Loop,
            Rewind
        }

        private object _reference;

        public string Identifier { get; set; }

        public VideoDisplayMode InitialDisplay { get; set; } = VideoDisplayMode.Image;

        public object Reference
        {
            get => _reference;
            set
            {
                // Detection runs after the field is stored, on every assignment, including null.
                _reference = value;
                DetectSettings();
            }
        }

        public string ReferenceUrl
        {
            get
            {
                // The cast throws InvalidCastException when Reference is a non-string object.
                var url = (string)Reference;
                if (Settings is YouTubeVideoSettings settingsYouTube)
                {
                    return CommonVideoUtils.GetYouTubeUrl(url, settingsYouTube);
                }

                return (string)Reference;
            }
        }

        public ReferenceType Type { get; set; }

        public int Duration { get; set; } = int.MaxValue;

        public VideoEndBehavior EndBehavior { get; set; }

        public string PlaceholderImageResource { get; set; }

        public VideoSettings Settings { get; set; }

        public bool UseNativePlayer { get; set; }

        public object ThumbnailImage { get; set; }

        public int StartTime { get; set; }

        public VideoReference()
        {
            // The other constructors chain here first, so Identifier exists before Reference is
            // assigned and detection runs.
            Identifier = Guid.NewGuid().ToStringWithTicks();
        }

        public VideoReference(object reference) : this()
        {
            Reference = reference;
        }

        public VideoReference(object reference, int startTime) : this()
        {
            Reference = reference;
            StartTime = startTime;
        }

        /// <summary>
        /// Type is assigned after Reference, and detection never reads it, so the kind has no
        /// effect on the detected settings.
        /// </summary>
        public VideoReference(object reference, ReferenceType type) : this()
        {
            Reference = reference;
            Type = type;
        }

        public VideoReference(object reference, ReferenceType type, int startTime) : this()
        {
            Reference = reference;
            Type = type;
            StartTime = startTime;
        }

        private void DetectSettings()
        {
            var urlIOS = _reference as string;
            // Recomputed on every assignment, so a non-string or unknown reference switches native
            // playback off again.
            UseNativePlayer = urlIOS != null && CommonVideoUtils.IsKnownVideoFormat(urlIOS);

            // YouTube settings left over from the previous reference are dropped, and the display
            // returns to Image before the new URL is checked.
            if (Settings is YouTubeVideoSettings)
            {
                Settings = null;
                InitialDisplay = VideoDisplayMode.Image;
            }

            var url = Reference as string;
            if (url != null)
            {
                // YouTube links show video immediately and get fresh settings that record whether
                // the URL was already an embed link.
                if (CommonVideoUtils.IsYouTubeVideo(url, out var isEmbed))
                {
                    InitialDisplay = VideoDisplayMode.Video;
                    Settings = new YouTubeVideoSettings { OriginUrlIsEmbed = isEmbed };
                    return;
                }

                // Unrecognized URLs and non-string references keep any non-YouTube Settings they
                // had before.
                if (CommonVideoUtils.IsStandardVideo(url))
                {
                    // Default builds a new object each time, so this reference does not share
                    // settings with any other.
                    Settings = StandardVideoSettings.Default;
                    return;
                }
            }
        }
    }
}
