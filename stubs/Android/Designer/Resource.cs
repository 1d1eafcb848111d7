// Plain stand-in (stubs/) for the resource designer assembly that the .NET Android build makes
// from an app's Resources/: each library's Resource class derives from it.
namespace _Microsoft.Android.Resource.Designer
{
    public partial class Resource
    {
    }

    public partial class ResourceConstant
    {
    }
}
