// Plain Android stand-in (stubs/): the web views' cookie store: cookies set for a site are handed back for it.
using System.Collections.Generic;

namespace Android.Webkit
{
    public partial class CookieManager : Java.Lang.Object
    {
        bool acceptCookie = true;

        public bool AcceptCookie() => acceptCookie;

        public void SetAcceptCookie(bool accept) => acceptCookie = accept;

        readonly Dictionary<string, Dictionary<string, string>> cookies = new Dictionary<string, Dictionary<string, string>>();

        public static CookieManager Instance { get; } = new CookieManager();

        static string Host(string url) => System.Uri.TryCreate(url, System.UriKind.Absolute, out var uri) ? uri.Host : url;

        public void SetCookie(string url, string value)
        {
            var pair = value.Split(';')[0].Split('=', 2);
            lock (cookies)
            {
                if (!cookies.TryGetValue(Host(url), out var site))
                    cookies[Host(url)] = site = new Dictionary<string, string>();
                site[pair[0].Trim()] = pair.Length > 1 ? pair[1].Trim() : "";
            }
        }

        /// <summary>The site's cookies as a Cookie header ("a=1; b=2"); null when it has none.</summary>
        public string GetCookie(string url)
        {
            lock (cookies)
                return cookies.TryGetValue(Host(url), out var site) && site.Count > 0
                    ? string.Join("; ", System.Linq.Enumerable.Select(site, x => x.Key + "=" + x.Value))
                    : null;
        }
    }
}
