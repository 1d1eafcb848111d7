// Plain Android stand-in (stubs/): the device part of Microsoft.Maui.Essentials' Connectivity
// (its net10.0 build only throws). The stand-in device is online.
namespace Microsoft.Maui.Networking
{
    public static partial class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }
}
