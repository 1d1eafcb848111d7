namespace AlreTor.BLL.Geometry
{
    /// <summary>
    /// A width and height with fractional values.
    /// </summary>
    public struct SizeF
    {
        public SizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }
        public float Height { get; set; }

        public static SizeF Empty => new SizeF(0, 0);
    }
}
