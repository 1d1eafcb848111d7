// Plain stand-in (stubs/) for AndroidX Core: a pair of values.
namespace AndroidX.Core.Util
{
    public partial class Pair : Java.Lang.Object
    {
        public Pair(Java.Lang.Object first, Java.Lang.Object second)
        {
            First = first;
            Second = second;
        }

        public Java.Lang.Object First { get; }

        public Java.Lang.Object Second { get; }
    }
}
