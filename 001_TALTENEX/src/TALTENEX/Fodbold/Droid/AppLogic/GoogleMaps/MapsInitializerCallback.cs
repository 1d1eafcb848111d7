/*
 * Receives the Maps SDK's initialization callback, logs the chosen renderer and passes it to the
 * handler assigned to OnInitialized, if one is set.
 */
using Android.Gms.Maps;
using AlreTor.BLL;
using Java.Lang;
using System;

namespace TALTENEX.Fodbold.Droid.AppLogic.GoogleMaps
{
    public class MapsInitializerCallback : Java.Lang.Object, IOnMapsSdkInitializedCallback
    {
        public Action<MapsInitializer.Renderer> OnInitialized { get; set; }
        
        public void OnMapsSdkInitialized(MapsInitializer.Renderer p0)
        {
            SSLogger.Log($"GoogleMaps ## Renderer: {p0}");
            OnInitialized?.Invoke(p0);
        }
    }
}
