// Plain Android stand-in (stubs/): android.os.Parcelable.Creator, named by the bindings as a field type.
namespace Android.OS
{
    public partial interface IParcelableCreator : Android.Runtime.IJavaObject
    {
    }
}
