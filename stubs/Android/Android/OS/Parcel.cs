// Plain Android stand-in (stubs/): a parcel, named by the bindings as a parameter.
namespace Android.OS
{
    public partial class Parcel : Java.Lang.Object
    {
    }
}
