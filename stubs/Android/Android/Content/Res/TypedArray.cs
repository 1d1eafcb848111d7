// Plain Android stand-in (stubs/): the attribute values asked of a theme; there are none here.
namespace Android.Content.Res
{
    public partial class TypedArray : Java.Lang.Object
    {
        internal TypedArray(int[] attrs) { Length = attrs?.Length ?? 0; }

        public int Length { get; }

        public void Recycle() { }
    }
}
