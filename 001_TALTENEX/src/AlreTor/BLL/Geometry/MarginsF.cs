namespace AlreTor.BLL.Geometry
{
    /// <summary>
    /// Margins with fractional values.
    /// </summary>
    public class MarginsF
    {
        public MarginsF()
        {
        }

        public MarginsF(float margin) : this(margin, margin, margin, margin)
        {
        }

        public MarginsF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }

        public static MarginsF Empty => new MarginsF();
    }
}
