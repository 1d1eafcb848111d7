// Plain Android stand-in (stubs/): Microsoft.Maui.Essentials' NetworkAccess values.
namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }
}
