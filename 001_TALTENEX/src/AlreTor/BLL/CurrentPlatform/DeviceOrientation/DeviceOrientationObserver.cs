/*
 * Event data for an orientation change, carrying either a raw angle or a
 * DeviceOrientationObserver.DeviceOrientation value. Each constructor sets only one of them, so
 * the other property keeps its type's default.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace AlreTor.BLL.CurrentPlatform.DeviceOrientation
{
	public class DeviceOrientationChangedEventArgs : EventArgs
    {
        public int Angle { get; private set; }
        public DeviceOrientationObserver.DeviceOrientation Orientation { get; private set; }

        public DeviceOrientationChangedEventArgs(int angle)
        {
            this.Angle = angle;
        }

        public DeviceOrientationChangedEventArgs(DeviceOrientationObserver.DeviceOrientation orientation)
        {
            this.Orientation = orientation;
        }
    }
}
