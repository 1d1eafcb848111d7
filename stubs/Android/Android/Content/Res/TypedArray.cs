// Plain Android stand-in (stubs/): the attribute values asked of a theme; there are none here, so
// each value asked for is the caller's default.
namespace Android.Content.Res
{
    public partial class TypedArray : Java.Lang.Object
    {
        internal TypedArray(int[] attrs) { Length = attrs?.Length ?? 0; }

        public int Length { get; }

        public int GetResourceId(int index, int defValue) => defValue;

        public void Recycle() { }
    }
}
