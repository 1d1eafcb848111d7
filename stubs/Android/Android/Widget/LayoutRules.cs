// Plain Android stand-in (stubs/): the rules of a relative layout's child, with Android's values.
namespace Android.Widget
{
    public enum LayoutRules
    {
        Above = 2,
        AlignParentBottom = 12,
        CenterInParent = 13,
        CenterVertical = 15
    }
}
