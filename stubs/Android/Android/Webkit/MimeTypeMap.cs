// Plain Android stand-in (stubs/): file extensions and MIME types (the common ones).
namespace Android.Webkit
{
    public partial class MimeTypeMap : Java.Lang.Object
    {
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        static readonly System.Collections.Generic.Dictionary<string, string> types = new System.Collections.Generic.Dictionary<string, string>
        {
            ["pdf"] = "application/pdf", ["txt"] = "text/plain", ["html"] = "text/html", ["htm"] = "text/html",
            ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png", ["gif"] = "image/gif", ["webp"] = "image/webp",
            ["mp4"] = "video/mp4", ["mp3"] = "audio/mpeg", ["zip"] = "application/zip", ["csv"] = "text/comma-separated-values",
            ["doc"] = "application/msword", ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            ["ppt"] = "application/vnd.ms-powerpoint", ["pptx"] = "application/vnd.openxmlformats-officedocument.presentationml.presentation",
        };

        /// <summary>Null where the extension has no known type.</summary>
        public string GetMimeTypeFromExtension(string extension)
        {
            // Only the listed extensions are known here; Android knows many more.
            return extension != null && types.TryGetValue(extension.ToLowerInvariant(), out var type) ? type : null;
        }

        /// <summary>The extension of the url's last path segment, without the query or fragment.</summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return "";
            var cut = url.IndexOfAny(new[] { '?', '#' });
            if (cut >= 0)
                url = url.Substring(0, cut);
            // Any characters are taken here. Android gives an empty string when the name holds any
            // but letters, digits and _ . - ( ) %.
            var name = url.Substring(url.LastIndexOf('/') + 1);
            var dot = name.LastIndexOf('.');
            return dot >= 0 ? name.Substring(dot + 1) : "";
        }
    }
}
