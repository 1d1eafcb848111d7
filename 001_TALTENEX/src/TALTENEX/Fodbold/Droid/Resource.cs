/*
 * Exposes the generated Android resource constants under this app's namespace through an empty
 * subclass.
 */
using TALTENEX.Fodbold.Droid;

namespace TALTENEX.Fodbold.Droid
{
    public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
    {
    }
}
