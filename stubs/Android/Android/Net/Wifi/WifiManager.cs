// Plain Android stand-in (stubs/): wifi, switched off on the stand-in device; switching it keeps the state.
namespace Android.Net.Wifi
{
    public partial class WifiManager : Java.Lang.Object
    {
        public bool IsWifiEnabled { get; private set; }

        public bool SetWifiEnabled(bool enabled)
        {
            IsWifiEnabled = enabled;
            return true;
        }

        public WifiInfo ConnectionInfo => new WifiInfo();
    }

    public partial class WifiInfo : Java.Lang.Object
    {
        /// <summary>Android hands apps this placeholder, not the real address.</summary>
        public string MacAddress => "02:00:00:00:00:00";

        public string SSID => "<unknown ssid>";
    }
}
