// Plain Android stand-in (stubs/): android.os.Parcelable, an object that writes itself into a parcel.
using Android.Runtime;

namespace Android.OS
{
    public partial interface IParcelable : Android.Runtime.IJavaObject
    {
        int DescribeContents();

        void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags);
    }
}
