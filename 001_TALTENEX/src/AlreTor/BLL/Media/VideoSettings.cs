/*
 * Player options common to every video, with two subtypes. The standard-player subtype turns
 * AutoPlay on and allows inline play by default. The YouTube subtype defaults to fetching
 * thumbnails and converting links to embed URLs. IsStandard and IsYouTube test the runtime
 * subtype.
 */
namespace AlreTor.BLL.Media
{
    public class VideoSettings
    {
        /// <summary>
        /// Null means unset; only the standard subtype sets it, to true.
        /// </summary>
        public bool? AutoPlay { get; set; }
        public bool Muted { get; set; }

        public bool IsStandard => this is StandardVideoSettings;
        public bool IsYouTube => this is YouTubeVideoSettings;
    }

    public class StandardVideoSettings : VideoSettings
    {
        public bool AllowInlinePlay { get; set; } = true;

        public bool AutoLoad { get; set; }

        public bool FullScreenSplashImageEnabled { get; set; }

        public StandardVideoSettings()
        {
            AutoPlay = true;
        }

        public static StandardVideoSettings Default => new StandardVideoSettings();
    }

    public class YouTubeVideoSettings : VideoSettings
    {
        public bool FetchThumbnailForNonEmbedUrl { get; set; } = true;
        public bool ConvertToEmbed { get; set; } = true;
        public bool OriginUrlIsEmbed { get; set; }

        public static YouTubeVideoSettings Default => new YouTubeVideoSettings();
    }
}
