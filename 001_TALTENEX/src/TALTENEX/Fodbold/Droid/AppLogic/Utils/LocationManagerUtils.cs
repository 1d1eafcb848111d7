/*
 * Creates the app-wide fused location manager once location permission is held, and logs the
 * location fixes it reports. Initialize does nothing if a manager already exists, or if neither
 * coarse nor fine location permission is granted. Otherwise it creates the manager, subscribes
 * HandleLocationChanged and starts updates. Each location event is logged as the initial fix or as
 * an update, and then updates are stopped.
 */
using Android.Content;
using Android.Util;
using Android.OS;
using Android.Views;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.CurrentPlatform.Location;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
	public static class LocationManagerUtils
	{
        /// <summary>
        /// Returns false when no manager exists or the manager is not a FusedLocationManager;
        /// otherwise it reflects ServicesEnabled.
        /// </summary>
        public static bool LocationServiceAvailable
        {
            get
            {
                var currentLocationManager = GlobalApp.Instance.LocationManager as FusedLocationManager;
                return currentLocationManager != null && currentLocationManager.ServicesEnabled;
            }
        }

        /// <summary>
        /// Shared static flag that marks the first location event after Initialize, so that event
        /// is logged as the initial fix.
        /// </summary>
        static bool _obtainingInitialLocation;
		public static void Initialize(Bundle savedInstanceState = null)
		{
		    if (GlobalApp.Instance.LocationManager == null)
		    {
		        bool hasPermission = (PermissionHelper.Instance.HasPermission(SSApplication.CurrentActivity,
		                                  global::Android.Manifest.Permission.AccessCoarseLocation) ||
		                              PermissionHelper.Instance.HasPermission(SSApplication.CurrentActivity,
		                                  global::Android.Manifest.Permission.AccessFineLocation));

		        // Without permission no manager is stored, so a later call to Initialize checks
		        // the permissions again.
		        if (hasPermission)
		        {
		            _obtainingInitialLocation = true;
		            GlobalApp.Instance.LocationManager = new FusedLocationManager(SSApplication.CurrentActivity, savedInstanceState);
		            GlobalApp.Instance.LocationManager.With(lm =>
		            {
		                lm.LocationChanged += HandleLocationChanged;
		                _obtainingInitialLocation = true;
		                lm.StartUpdating();
		            });
		        }
		    }
		}

        static void HandleLocationChanged(object sender, AlreTor.BLL.Location.LocationManagerEventArgs e)
        {
            if (_obtainingInitialLocation)
            {
                SSLogger.Log("Initial location obtained at {0}: {1} / {2}", e.Location.Obtained.ToString(), e.Location.Latitude.ToString(), e.Location.Longitude.ToString());
                // Clearing the flag makes every later event log as an update.
                _obtainingInitialLocation = false;
            }
            else
            {
                SSLogger.Log("Updated location obtained at {0}: {1} / {2}", e.Location.Obtained.ToString(), e.Location.Latitude.ToString(), e.Location.Longitude.ToString());
            }

            // Updates stop after every event, so each StartUpdating produces roughly one logged
            // fix; more fixes need StartUpdating to be called again.
            GlobalApp.Instance.LocationManager.StopUpdating();

        }
	}
}
