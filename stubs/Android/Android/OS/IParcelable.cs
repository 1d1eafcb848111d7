// Plain Android stand-in (stubs/): android.os.Parcelable, an object that writes itself into a parcel.
namespace Android.OS
{
    public partial interface IParcelable : Android.Runtime.IJavaObject
    {
    }
}
