#pragma warning disable 1591

namespace Com.Facebook.Android.FacebookGamingservices {
	
	
	// Metadata.xml XPath class reference: path="/api/package[@name='com.facebook.android.FacebookGamingservices']/class[@name=':Resource']"
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
		
		public Resource() {
		}
	}
}
