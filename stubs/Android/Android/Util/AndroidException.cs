// Plain Android stand-in (stubs/): android.util.AndroidException, the base of the platform's checked exceptions.
namespace Android.Util
{
    public partial class AndroidException : Java.Lang.Exception
    {
        public AndroidException() { }

        public AndroidException(string name) : base(name) { }
    }
}
