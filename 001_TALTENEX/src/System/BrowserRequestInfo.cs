/*
 * Holds a URL and an optional array of WebViewNavigationMonitoringOptions for a web view request;
 * the parameterless and URL-only constructors leave MonitoringOptions null.
 */
namespace System
{
    public class BrowserRequestInfo
    {
        public string Url { get; set; }

        public WebViewNavigationMonitoringOptions[] MonitoringOptions { get; set; }

        public BrowserRequestInfo()
        {

        }

        public BrowserRequestInfo(string url)
        {
            this.Url = url;
        }

        public BrowserRequestInfo(string url, WebViewNavigationMonitoringOptions[] monitoringOptions)
        {
            this.Url = url;
            this.MonitoringOptions = monitoringOptions;
        }
    }
}
