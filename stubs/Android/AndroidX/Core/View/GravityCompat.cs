// Plain stand-in (stubs/) for AndroidX's gravity constants (start and end as in a left-to-right layout).
namespace AndroidX.Core.View
{
    public partial class GravityCompat : Java.Lang.Object
    {
        public const int RelativeLayoutDirection = 8388608;
        public const int Start = 8388611;
        public const int End = 8388613;
    }
}
