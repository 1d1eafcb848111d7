/*
 * Describes web content to show, either a URL or an HTML string, with an optional base URL.
 * SourceType records which one the last setter chose, and each instance gets a fresh GUID
 * Identifier.
 */
using System;

namespace AlreTor.BLL.Net
{
	public class WebContent
	{
		public string Url { get; private set; }
        public string BaseUrl { get; private set; }
        public string Html { get; private set; }
		public WwwSourceType SourceType { get; private set; }
		public string Identifier { get; set; }
		public int ContentHeight { get; set; }

		public WebContent()
		{
			Identifier= Guid.NewGuid().ToString();
		}


        public WebContent SetUrl(string url)
        {
            return SetUrl(url, null);
        }
        public WebContent SetUrl(string url, string baseUrl)
		{
			Url = url;
            BaseUrl = baseUrl;
            SourceType = WwwSourceType.DirectUrl;
            return this;
		}

        public WebContent SetHtml(string html)
        {
            return SetHtml(html, null);
        }
        public WebContent SetHtml(string html, string baseUrl)
		{
		    Html = html;
            BaseUrl = baseUrl;
            SourceType = WwwSourceType.HtmlText;

			return this;
		}

		/// <summary>
		/// Any source that begins with "http", ignoring case, becomes a URL, so a value starting
		/// with "https" also counts, while markup such as "&lt;p&gt;Hi&lt;/p&gt;" becomes HtmlText;
		/// a null source throws.
		/// </summary>
		public static WebContent FromSource(string source)
		{
			if (source.StartsWith("http", StringComparison.OrdinalIgnoreCase))
            {
				return new WebContent().SetUrl(source);
            }
            else
            {
				return new WebContent().SetHtml(source);
			}
		}
	}
}
