namespace AlreTor.RichTextEditor.Droid {
	/// <summary>
	/// Helper class containing resource IDs from the Android resources
	/// </summary>
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
	}
}
