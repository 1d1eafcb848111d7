namespace AlreTor.BLL.Geometry
{
    /// <summary>
    /// A width and height in pixels.
    /// </summary>
    public struct Size
    {
        /// <summary>A square.</summary>
        public Size(int side) : this(side, side)
        {
        }

        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; set; }
        public int Height { get; set; }

        public static Size Empty => new Size(0, 0);

        public bool IsEmpty => Width == 0 && Height == 0;
    }
}
