using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Net;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    /// <summary>
    /// List row showing web content: HTML (with its base URL) or a page's URL, in a web view that
    /// opens links outside when the configuration says so.
    /// </summary>
    public class ListItemWebTileView : ListItemTileView
    {
        private SSWebView _webView;

        public ListItemWebTileView(Context context, ListItemWebTileConfiguration configuration) : base(context, configuration)
        {
        }

        private ListItemWebTileConfiguration WebConfiguration => Configuration as ListItemWebTileConfiguration;

        protected override void InitTile()
        {
            base.InitTile();
            _webView = new SSWebView(Context);
            _webView.OpenLinksExternally = WebConfiguration?.OpenLinkExternal ?? true;
            StackView.Add(_webView);
            _webView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            if (WebConfiguration != null && WebConfiguration.AutoLoad && WebConfiguration.Html.HasVisibleCharacters())
            {
                _webView.LoadHtml(WebConfiguration.Html, WebConfiguration.BaseUrl);
            }
        }

        /// <summary>Shows the HTML, its links relative to the base URL.</summary>
        public override void UpdateTile(string html, string baseUrl)
        {
            _webView?.LoadHtml(html, baseUrl);
        }

        /// <summary>Shows the content: its HTML when it has some, else the page at its URL.</summary>
        public void UpdateTile(string title, WebContent content)
        {
            if (_webView == null || content == null)
            {
                return;
            }
            if (content.Html.HasVisibleCharacters())
            {
                _webView.LoadHtml(content.Html, content.BaseUrl);
            }
            else if (content.Url.HasVisibleCharacters())
            {
                _webView.LoadUrl(content.Url);
            }
        }
    }
}
