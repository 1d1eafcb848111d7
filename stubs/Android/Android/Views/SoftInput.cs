// Plain Android stand-in (stubs/): a window's soft input mode, with Android's values.
namespace Android.Views
{
    /// <summary>
    /// Each enum holds only some of Android's members; those present keep Android's values.
    /// </summary>
    [System.Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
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
        DimBehind = 2,
        Fullscreen = 1024,
        LayoutNoLimits = 512,
        TranslucentNavigation = 134217728,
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
