/*
 * Pairs a media kind with a URL; FromPath stores a path in Url and leaves MediaType at its default
 * value.
 */
namespace AlreTor.BLL.Media
{
    public class MediaInfo
    {
        public MediaType MediaType { get; set; }
        public string Url { get; set; }

        public static MediaInfo FromPath(string path) => new MediaInfo { Url = path };
    }
}
