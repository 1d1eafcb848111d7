// Plain Android stand-in (stubs/): the styles of a dialog fragment.
namespace Android.App
{
    public enum DialogFragmentStyle
    {
        Normal = 0,
        NoTitle = 1,
        NoFrame = 2,
        NoInput = 3
    }
}
