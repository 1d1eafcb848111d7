/*
 * Exposes the generated Android resource designer under this library's namespace.
 */
using _Microsoft.Android.Resource.Designer;

namespace AlreTor.Analytics.Firebase.Droid {
    public class Resource : _Microsoft.Android.Resource.Designer.Resource {
    }
}
