namespace AlreTor.BLL.Geometry
{
    /// <summary>
    /// A width and height in pixels. A class (callers pass null for "no size"), compared by value.
    /// </summary>
    public class Size
    {
        public Size()
        {
        }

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

        public override bool Equals(object obj) => obj is Size other && other.Width == Width && other.Height == Height;

        public override int GetHashCode() => System.HashCode.Combine(Width, Height);

        public static bool operator ==(Size a, Size b) => a is null ? b is null : a.Equals(b);

        public static bool operator !=(Size a, Size b) => !(a == b);
    }
}
