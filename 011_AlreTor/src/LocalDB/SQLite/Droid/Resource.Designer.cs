namespace AlreTor.LocalDB.SQLite.Droid
{
    public class Resource : global::_Microsoft.Android.Resource.Designer.Resource
    {
    }
}
#pragma warning restore 1591
