// Plain Android stand-in (stubs/): an activity's or dialog's window.
namespace Android.Views
{
    public partial class Window : Java.Lang.Object
    {
    }
}
