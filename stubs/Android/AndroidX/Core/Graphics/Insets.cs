// Plain stand-in (stubs/) for AndroidX's insets: four edges in pixels.
namespace AndroidX.Core.Graphics
{
    public sealed partial class Insets : Java.Lang.Object
    {
        /// <summary>
        /// Always builds a new object; AndroidX returns None when all four edges are zero.
        /// </summary>
        Insets(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }

        public static Insets None { get; } = new Insets(0, 0, 0, 0);

        public static Insets Of(int left, int top, int right, int bottom) => new Insets(left, top, right, bottom);

        public int Left { get; }
        public int Top { get; }
        public int Right { get; }
        public int Bottom { get; }
    }
}
