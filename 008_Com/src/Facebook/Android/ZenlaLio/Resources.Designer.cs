#pragma warning disable 1591

namespace Com.Facebook.Android.ZenlaLio {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.android.ZenlaLio']/class[@name=':Resource']"
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
		
		public Resource() {
		}
	}
}
