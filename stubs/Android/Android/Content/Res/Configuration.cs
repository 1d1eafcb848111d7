// Plain Android stand-in (stubs/): the device configuration (a portrait phone).
namespace Android.Content.Res
{
    public partial class Configuration : Java.Lang.Object
    {
        /// <summary>
        /// Unlike a new Android Configuration, whose orientation is undefined, this starts as a
        /// portrait phone.
        /// </summary>
        public Orientation Orientation { get; set; } = Orientation.Portrait;

        public float FontScale { get; set; } = 1f;

        public int ScreenWidthDp { get; set; } = 411;

        public int ScreenHeightDp { get; set; } = 914;

        public UiMode UiMode { get; set; } = UiMode.NightNo;
    }

    public enum Orientation
    {
        Undefined = 0,
        Portrait = 1,
        Landscape = 2,
    }

    [System.Flags]
    public enum UiMode
    {
        NightUndefined = 0,
        NightNo = 16,
        NightYes = 32,
        NightMask = 48,
    }
}
