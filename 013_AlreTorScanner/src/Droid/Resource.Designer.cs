namespace AlreTor.Scanner.Droid {
    
    
    /// <summary>
    ///  Fake class for intellisense
    /// </summary>
    public partial class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
    }
}
