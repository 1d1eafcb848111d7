using System;
using Android.Webkit;
using Object = Java.Lang.Object;

namespace TALTENEX.Fodbold.Droid.AppUI.News;

/// <summary>
/// Web view client that hands each non-redirect link to another app through a view intent started
/// by the owning fragment.
/// </summary>
class WebViewClientWithoutLinks : WebViewClient
{
    private readonly TALTENEX.Fodbold.Droid.AppUI.News.NewsItemAlternativeFragment _fragment;
    public WebViewClientWithoutLinks(TALTENEX.Fodbold.Droid.AppUI.News.NewsItemAlternativeFragment _fragment)
    {
        this._fragment = _fragment;
    }

    /// <summary>
    /// Returning true stops the web view from loading the link; redirects return false so they
    /// still load inside it.
    /// </summary>
    public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
    {
        if (!request.IsRedirect)
        {
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, request.Url);
            _fragment.StartActivity(intent);
            return true;
        }

        return false;
    }
}
