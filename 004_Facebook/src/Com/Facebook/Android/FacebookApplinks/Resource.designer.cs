using _Microsoft.Android.Resource.Designer;

namespace Com.Facebook.Android.FacebookApplinks {
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
	}
}
