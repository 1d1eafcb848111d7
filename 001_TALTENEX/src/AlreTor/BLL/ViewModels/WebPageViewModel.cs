/*
 * Describes what a web view should show: either HTML text or a URL, as marked by SourceType, with
 * a base URL, titles and optional request headers. Each factory fills the matching set of
 * properties. The Html setter rewrites the markup so that it carries a viewport meta tag before
 * storing it.
 */
using System;
using ReactiveUI;
namespace AlreTor.BLL.ViewModels
{
    public class WebPageViewModel : ReactiveViewModelBase
    {
        string title;
        string subtitle;

        string source;
        string html;
        string baseUrl;
        WwwSourceType sourceType;


        #region properties
        public string Subtitle
        {
            get { return this.subtitle; }
            set { this.RaiseAndSetIfChanged(ref this.subtitle, value); }
        }

        public string Source
        {
            get { return source; }
            set { this.RaiseAndSetIfChanged(ref this.source, value); }
        }

        public string BaseUrl
        {
            get { return this.baseUrl; }
            set { this.RaiseAndSetIfChanged(ref this.baseUrl, value); }
        }

        public string Html
        {
            get { return this.html; }
            set
            {

                // A null value throws NullReferenceException at the first IndexOf.
                string s = value;
                // Matching is exact and case-sensitive, so "<HTML>" or "<html lang='en'>" counts
                // as having no html tag, and the text gets wrapped in a second document.
                int htmlTagIndex = s.IndexOf("<html>");
                bool containsHtmlTag = htmlTagIndex > -1;

                int headTagIndex = s.IndexOf("<head>");
                bool containsHeadTag = headTagIndex > -1;

                int bodyTagIndex = s.IndexOf("<body>");
                bool containsBodyTag = bodyTagIndex > -1;
                const string viewportTag = "<meta name='viewport' content='initial-scale=1.0,maximum-scale=10.0'/>";

                if (containsHtmlTag && containsHeadTag)
                {
                    // Only an exact copy of the tag is detected; a viewport tag written any other
                    // way gets a second one inserted.
                    if (!s.Contains(viewportTag))
                    {
                        // 6 is the length of "<head>", so the tag goes straight after it. Example:
                        // "<html><head><title>T</title></head>" becomes "<html><head><meta
                        // .../><title>T</title></head>".
                        s = string.Format("{0}{1}{2}", s.Substring(0, headTagIndex + 6), viewportTag, s.Substring(headTagIndex + 6));
                    }
                }
                else if (containsHtmlTag)
                {
                    // Builds a new head holding only the viewport tag, placed right after
                    // "<html>".
                    s = string.Format("{0}{1}{2}", s.Substring(0, htmlTagIndex + 6), string.Format("<head>{0}</head>", viewportTag), s.Substring(htmlTagIndex + 6));
                }
                else
                {
                    // Also reached when only <head> or <body> is present, so that markup ends up
                    // inside the new body. Example: "<p>Hi</p>" becomes "<html><head><meta
                    // .../></head><body><p>Hi</p></body></html>".
                    s = string.Format("<html><head>{0}</head><body>{1}</body></html>", viewportTag, s);
                }

                // The rewritten markup is what gets stored and returned, so Html does not read
                // back the value that was assigned.
                this.RaiseAndSetIfChanged(ref this.html, s);
            }
        }

        public WwwSourceType SourceType
        {
            get { return this.sourceType; }
            set { this.RaiseAndSetIfChanged(ref this.sourceType, value); }
        }

        /// <summary>
        /// Set only by the CreateWithUrl overloads that take a header, and null otherwise; the
        /// header is wrapped, as passed, in a one-element array.
        /// </summary>
        public AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader[] RequestHttpHeaders {get;private set;}
        #endregion

        #region constructors

        /// <summary>
        /// BaseUrl starts as an empty string rather than null; the factories overwrite it with
        /// their argument.
        /// </summary>
        public WebPageViewModel()
        { 
            BaseUrl = "";
        }
        
        public static WebPageViewModel CreateWithHtmlText(string htmlText, string baseUrl)
		{
            return CreateWithHtmlText(htmlText, baseUrl, null, null);
		}

		/// <summary>
		/// The caption is passed on as the view title, and the subtitle stays null.
		/// </summary>
		public static WebPageViewModel CreateWithHtmlText(string htmlText, string baseUrl, string viewCaption)
		{
            return CreateWithHtmlText(htmlText, baseUrl, viewCaption, null);
		}

		/// <summary>
		/// Source is not set, so it stays null for HTML content.
		/// </summary>
		public static WebPageViewModel CreateWithHtmlText(string htmlText, string baseUrl, string viewTitle, string subtitle)
		{
            return new WebPageViewModel()
            { 
                Html = htmlText, 
                BaseUrl = baseUrl, 
                SourceType=WwwSourceType.HtmlText,
                ViewTitle = viewTitle,
                Subtitle = subtitle
            };
		}

        /// <summary>
        /// Html stays null for URL content, and this overload sets no titles.
        /// </summary>
        public static WebPageViewModel CreateWithUrl(string url, string baseUrl)
		{
            return new WebPageViewModel(){ 
                Source = url, 
                BaseUrl = baseUrl, 
                SourceType = WwwSourceType.DirectUrl
            };
		}

		public static WebPageViewModel CreateWithUrl(string url, string baseUrl, string viewTitle, string subtitle)
		{
            return new WebPageViewModel(){ 
                Source = url, 
                BaseUrl = baseUrl, 
                SourceType=WwwSourceType.DirectUrl,
                ViewTitle = viewTitle,
                Subtitle = subtitle
            };
		}

        public static WebPageViewModel CreateWithUrl(string url, string baseUrl, AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader authorizationHeader)
		{
            var vm = new WebPageViewModel();
            vm.Source = url;
            vm.BaseUrl = baseUrl;
            vm.SourceType = WwwSourceType.DirectUrl;
            vm.RequestHttpHeaders = new [] { authorizationHeader };

            return vm;
		}

        public static WebPageViewModel CreateWithUrl(string url, string baseUrl, string viewTitle, string subtitle, AlreTor.BLL.DAL.Remote.Service.RequestHttpHeader authorizationHeader)
		{
            var vm = new WebPageViewModel();
            vm.Source = url;
            vm.BaseUrl = baseUrl;
            vm.SourceType = WwwSourceType.DirectUrl;
            vm.ViewTitle = viewTitle;
            vm.Subtitle = subtitle;
            vm.RequestHttpHeaders = new [] { authorizationHeader };

            return vm;
		}
        #endregion
    }
}
