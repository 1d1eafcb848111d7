// Plain Android stand-in (stubs/): the device part of Microsoft.Maui.Essentials' DeviceDisplay
// (its net10.0 build only throws). The stand-in device's screen: 1080 x 2400 px, portrait.
namespace Microsoft.Maui.Devices
{
    public static partial class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1080, 2400, 2.625, DisplayOrientation.Portrait);
    }
}
