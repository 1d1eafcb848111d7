// Plain Android stand-in (stubs/): colours for view states; here only the default colour is kept.
namespace Android.Content.Res
{
    public partial class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
            DefaultColor = colors != null && colors.Length > 0 ? colors[colors.Length - 1] : 0;
        }

        public int[][] States { get; }

        public int[] Colors { get; }

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { color.ToArgb() });
    }

    public partial class AssetManager : Java.Lang.Object
    {
    }
}
