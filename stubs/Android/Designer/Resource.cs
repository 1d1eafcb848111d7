// Plain stand-in (stubs/) for the resource designer assembly that the .NET Android build makes
// from an app's Resources/: each library's Resource class derives from it. The app's own constants
// (ResourceConstant) are made from its Resources/ by 001_TALTENEX/Resources.targets.
namespace _Microsoft.Android.Resource.Designer
{
    public partial class Resource
    {
    }
}
