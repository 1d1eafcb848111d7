#region Using directives

using System;
using System.Net.Http;


using Microsoft.Maui.ApplicationModel;

#endregion

namespace AlreTor.BLL.CurrentPlatform.Utilities
{
    /// <summary>
    /// All launchers are async void, so callers cannot await them. Failures are only logged, and
    /// nothing reports them back.
    /// </summary>
    public static class BrowserUtils
    {
        /// <summary>   Launch browser. </summary>
        /// <param name="url">  URL of the document. </param>
        public static async void LaunchBrowser(string url)
        {
            try
            {
                // Launch the specified URL in the built-in browser.
                await Browser.Default.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception ex)
            {
                SSLogger.Log(ex.Message);
            }
        }

        /// <summary>   Launch external browser. </summary>
        /// <param name="url">  URL of the document. </param>
        public static async void LaunchExternalBrowser(string url)
        {
            try
            {
                // Launch the specified URL in the system browser.
                await Browser.Default.OpenAsync(url, BrowserLaunchMode.External);
            }
            catch (Exception ex)
            {
                SSLogger.Log(ex.Message);
            }
        }

        /// <summary>
        /// Launch the specified url in the preferred browser using Google Docs
        /// viewer - https://docs.google.com/viewer?url={Url}.
        /// </summary>
        /// <param name="url">  URL of the document. </param>
        public static async void LaunchPreferredBrowserWithDocument(string url)
        {
            try
            {
                // The URL is encoded, so any query string of its own stays inside the viewer's
                // url parameter.
                await Browser.Default.OpenAsync("https://docs.google.com/viewer?url=" + Uri.EscapeDataString(url), BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception ex)
            {
                SSLogger.Log(ex.Message);
            }
        }

        /// <summary>
        /// Launch the specified url in the system, non-preferred, browser using Google Docs
        /// viewer - https://docs.google.com/viewer?url={Url}.
        /// </summary>
        /// <param name="url">  URL of the document. </param>
        public static async void LaunchExternalBrowserWithDocument(string url)
        {
            try
            {
                // This is the same viewer URL as LaunchPreferredBrowserWithDocument, but opened
                // outside the app.
                await Browser.Default.OpenAsync("https://docs.google.com/viewer?url=" + Uri.EscapeDataString(url), BrowserLaunchMode.External);
            }
            catch (Exception ex)
            {
                SSLogger.Log(ex.Message);
            }
        }
    }
}
