// Plain Android stand-in (stubs/): Microsoft.Maui.Essentials' DisplayOrientation.
namespace Microsoft.Maui.Devices
{
    public enum DisplayOrientation
    {
        Unknown = 0,
        Portrait = 1,
        Landscape = 2
    }
}
