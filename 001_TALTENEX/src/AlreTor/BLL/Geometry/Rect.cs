namespace AlreTor.BLL.Geometry
{
    /// <summary>
    /// A rectangle in pixels: its top-left corner and its size.
    /// </summary>
    public struct Rect
    {
        public Rect(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
