// Plain Android stand-in (stubs/): a linear layout's orientation, with Android's values.
namespace Android.Widget
{
    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }
}
