// Plain Android stand-in (stubs/): a URI keeps the text it was parsed from.
namespace Android.Net
{
    public abstract partial class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        public string Scheme => System.Uri.TryCreate(ToString(), System.UriKind.Absolute, out var uri) ? uri.Scheme : null;

        public string Host => System.Uri.TryCreate(ToString(), System.UriKind.Absolute, out var uri) ? uri.Host : null;

        /// <summary>The decoded path part.</summary>
        public string Path => System.Uri.TryCreate(ToString(), System.UriKind.Absolute, out var uri) ? System.Uri.UnescapeDataString(uri.AbsolutePath) : null;

        /// <summary>A uri of a scheme, an opaque part (escaped) and a fragment.</summary>
        public static Uri FromParts(string scheme, string ssp, string fragment)
            => new StringUri(scheme + ":" + System.Uri.EscapeDataString(ssp ?? "") + (fragment == null ? "" : "#" + System.Uri.EscapeDataString(fragment)));

        public static Uri FromFile(Java.IO.File file) => new StringUri("file://" + file.AbsolutePath);

        sealed partial class StringUri : Uri
        {
            readonly string value;

            public StringUri(string value) { this.value = value; }

            public override string ToString() => value;
        }
    }
}
