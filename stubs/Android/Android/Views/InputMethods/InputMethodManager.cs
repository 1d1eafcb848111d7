// Plain Android stand-in (stubs/): the soft keyboard. There is none on the stand-in device; the
// manager keeps whether it was asked to show.
namespace Android.Views.InputMethods
{
    public partial class InputMethodManager : Java.Lang.Object
    {
        public bool IsAcceptingText { get; private set; }

        public bool ShowSoftInput(Android.Views.View view, ShowFlags flags)
        {
            IsAcceptingText = true;
            return true;
        }

        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            var wasShown = IsAcceptingText;
            IsAcceptingText = false;
            return wasShown;
        }
    }

    [System.Flags]
    public enum ShowFlags { Implicit = 1, Forced = 2 }

    [System.Flags]
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }
}
