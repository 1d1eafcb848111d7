using Android.App;
using Android.OS;

namespace AlreTor.BLL.CurrentPlatform.Location
{
    /// <summary>
    /// The device location manager of an activity. The plain Android stand-in has no location
    /// services, so it reports them as not enabled and delivers no fixes.
    /// </summary>
    public class FusedLocationManager : AlreTor.BLL.Location.LocationManager
    {
        public FusedLocationManager(Activity activity, Bundle savedInstanceState)
        {
        }

        /// <summary>Whether the device's location services can deliver fixes.</summary>
        public bool ServicesEnabled => false;
    }
}
