// Plain Android stand-in (stubs/): a window's soft input mode, with Android's values.
namespace Android.Views
{
    [System.Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateVisible = 4,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48,
    }

    [System.Flags]
    public enum SystemUiFlags
    {
        Visible = 0,
        LightStatusBar = 8192,
    }

    [System.Flags]
    public enum WindowManagerFlags
    {
        AltFocusableIm = 131072,
        NotFocusable = 8,
        TranslucentStatus = 67108864,
        DrawsSystemBarBackgrounds = int.MinValue,
    }

    [System.Flags]
    public enum ScrollAxis
    {
        None = 0,
        Horizontal = 1,
        Vertical = 2,
    }
}
