using System;

namespace AlreTor.BLL.CurrentPlatform.DeviceOrientation
{
    /// <summary>
    /// Turns the device's rotation angle (degrees clockwise from upright, as the orientation sensor
    /// reports it) into one of four orientations. Every new angle is reported; the orientation only
    /// when it changes.
    /// </summary>
    public class DeviceOrientationObserver
    {
        public enum DeviceOrientation
        {
            Unknown,
            Portrait,
            LandscapeLeft,
            PortraitUpsideDown,
            LandscapeRight,
        }

        public DeviceOrientation Orientation { get; private set; } = DeviceOrientation.Unknown;

        public event EventHandler<DeviceOrientationChangedEventArgs> AngleChanged;

        public event EventHandler<DeviceOrientationChangedEventArgs> OrientationChanged;

        /// <summary>A negative angle means the device lies flat, which keeps the orientation.</summary>
        public void OnOrientationChanged(int angle)
        {
            if (angle < 0)
                return;
            AngleChanged?.Invoke(this, new DeviceOrientationChangedEventArgs(angle));
            var orientation = ((angle + 45) % 360) switch
            {
                < 90 => DeviceOrientation.Portrait,
                < 180 => DeviceOrientation.LandscapeRight,
                < 270 => DeviceOrientation.PortraitUpsideDown,
                _ => DeviceOrientation.LandscapeLeft,
            };
            if (orientation == Orientation)
                return;
            Orientation = orientation;
            OrientationChanged?.Invoke(this, new DeviceOrientationChangedEventArgs(orientation));
        }
    }
}
