/*
 * Recognises YouTube, .mp4 and veocdn.com video URLs and rewrites YouTube links. Every YouTube
 * rewrite starts from GetYouTubeVideoId, which takes the id from a v query value or else from the
 * last path segment. GetYouTubeEmbedUrl builds an embed link from that id, and GetYouTubeUrl
 * decides from the settings whether to call it. The IsYouTubeVideo overloads only inspect the
 * text.
 */
using AlreTor.BLL.DAL.Remote;
using AlreTor.BLL.Media;
using System;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;

#nullable enable

namespace AlreTor.BLL.Utilities;

public static class CommonVideoUtils
{
    /// <summary>
    /// Returns null without any download when no id with visible characters can be taken from the
    /// URL.
    /// </summary>
    public static async Task<byte[]?> GetYouTubeThumbnail(string ytUrl)
    {
        var ytId = GetYouTubeVideoId(ytUrl);

        if (StringExtensions.HasVisibleCharacters(ytId))
        {
            return await FileAPI.DownloadBytes($"https://img.youtube.com/vi/{ytId}/0.jpg");
        }

        return null;
    }

    public static string GetYouTubeUrl(string rawUrl, YouTubeVideoSettings settings)
    {
        try
        {
            var result = rawUrl;

            // A non-embed origin with ConvertToEmbed set is rebuilt. An embed origin is rebuilt
            // only to add AutoPlay when it has no autoplay= yet. Every other case returns rawUrl.
            // GetYouTubeEmbedUrl catches its own errors and answers with an empty string, and that
            // string comes back through here instead of rawUrl.
            if (!settings.OriginUrlIsEmbed && settings.ConvertToEmbed)
            {
                result = GetYouTubeEmbedUrl(rawUrl, settings.AutoPlay);
            }
            else if (settings.OriginUrlIsEmbed)
            {
                if (settings.AutoPlay != null && !rawUrl.Contains("autoplay=", StringComparison.OrdinalIgnoreCase))
                {
                    result = GetYouTubeEmbedUrl(rawUrl, settings.AutoPlay);
                }
            }

            return result;
        }
        catch (Exception e)
        {
            return rawUrl;
        }
    }

    public static string GetYouTubeEmbedUrl(string rawUrl, bool? autoPlay)
    {
        try
        {
            var ytId = GetYouTubeVideoId(rawUrl);
            var result = rawUrl;

            // An id failing the 11-length check leaves rawUrl unchanged, and a null autoPlay
            // leaves the autoplay parameter off.
            if (ytId.NotNullAndEqualsLength(11))
            {
                if (autoPlay.HasValue)
                    result = $"https://www.youtube.com/embed/{ytId}?autoplay={autoPlay.Value.ToInt()}";
                else
                    result = $"https://www.youtube.com/embed/{ytId}";
            }

            return result;
        }
        catch (Exception e)
        {
            return string.Empty;
        }
    }

    public static string GetYouTubeVideoId(string ytUrl)
    {
        try
        {
            string? result = null;

            if (ytUrl.EndsWith('&'))
            {
                ytUrl = ytUrl.TrimEnd('&');
            }

            if (StringExtensions.HasVisibleCharacters(ytUrl))
            {
                // A relative or malformed URL makes new Uri throw, and the catch turns that into
                // an empty string. Input with no visible characters skips this block and returns
                // null.
                var uri = new Uri(ytUrl);

                // https://www.youtube.com/watch?v=FnRQtr-n1nw
                if (uri.Query.NotNullAndAny() &&
                    HttpUtility.ParseQueryString(uri.Query).ToDictionary().TryGetValue("v", out var queryId))
                {
                    result = queryId;
                }

                // https://youtu.be/FnRQtr-n1nw
                result ??= uri.Segments.LastOrDefault();
            }

            return result;
        }
        catch (Exception e)
        {
            return string.Empty;
        }
    }

    public static bool IsYouTubeVideo(object url) => IsYouTubeVideo(url, out _);
    public static bool IsYouTubeVideo(object url, out bool isEmbed)
    {
        isEmbed = false;

        return url is string s && IsYouTubeVideo(s, out isEmbed);
    }

    public static bool IsYouTubeVideo(string url) => IsYouTubeVideo(url, out _);
    public static bool IsYouTubeVideo(string url, out bool isEmbed)
    {
        isEmbed = false;

        if (!url.Contains("youtube.com/", StringComparison.OrdinalIgnoreCase)
            && !url.Contains("youtu.be/", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (url.Contains("youtube.com/watch?v=", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (url.Contains("youtube.com/embed/", StringComparison.OrdinalIgnoreCase))
        {
            isEmbed = true;
            return true;
        }

        if (url.Contains("youtu.be/", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
        {
            return false;
        }

        // Reached only by youtube.com URLs that match neither the watch?v= form nor the embed
        // form, such as a watch link where v follows another parameter, like
        // watch?feature=share&v= plus an id.
        var query = uri.Query;

        // The "v" query value counts only when it is 11 characters long.
        if (query != null && query.Contains("v=") && HttpUtility.ParseQueryString(query)["v"]?.Length == 11)
        {
            return true;
        }

        return false;
    }

    public static bool IsStandardVideo(string url)
    {
        return IsKnownVideoFormat(url);
    }

    public static bool IsKnownVideoFormat(string path)
    {
        // Only an exact, case-sensitive .mp4 matches, so .MP4 fails. A URL with a query after the
        // file name gets that query in its extension and fails too.
        var hasExtension = Path.HasExtension(path);

        if (hasExtension)
        {
            var fileExtension = Path.GetExtension(path);

            var result =
                fileExtension == ".mp4";

            return result;
        }
        else
        {
            return false;
        }
    }

    public static bool IsVeoVideoUrl(string path)
    {
        // Only https URLs are considered. A string that passes this check but that new Uri cannot
        // parse throws, because nothing here catches it.
        if (!path.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var uri = new Uri(path);

        var isVeoHost = uri.Host.EndsWith("veocdn.com", StringComparison.OrdinalIgnoreCase);

        return isVeoHost && IsKnownVideoFormat(path);
    }
}
