// Plain Android stand-in (stubs/): a web view's settings keep what is set on them.
namespace Android.Webkit
{
    public partial class WebSettings : Java.Lang.Object
    {
        public enum PluginState { On, OnDemand, Off }

        public PluginState Plugins { get; private set; } = PluginState.Off;

        public void SetPluginState(PluginState state) => Plugins = state;

        public bool SupportMultipleWindows { get; private set; }

        public void SetSupportMultipleWindows(bool support) => SupportMultipleWindows = support;

        public bool MediaPlaybackRequiresUserGesture { get; set; } = true;

        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }

        /// <summary>
        /// This starts null here, where Android's default is UTF-8.
        /// </summary>
        public string DefaultTextEncodingName { get; set; }

        public bool AllowFileAccess { get; set; }

        public bool JavaScriptEnabled { get; set; }
    }
}
