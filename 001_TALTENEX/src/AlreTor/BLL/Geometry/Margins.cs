namespace AlreTor.BLL.Geometry
{
    /// <summary>
    /// Margins around a view, in pixels.
    /// </summary>
    public class Margins
    {
        public Margins()
        {
        }

        /// <summary>The same margin on all four sides.</summary>
        public Margins(int all) : this(all, all, all, all)
        {
        }

        public Margins(int left, int top, int right, int bottom = 0)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        /// <summary>Left plus right.</summary>
        public int MarginsH => Left + Right;

        /// <summary>Top plus bottom.</summary>
        public int MarginsV => Top + Bottom;

        public static Margins Empty => new Margins();

        /// <summary>The margin left and right, none at top and bottom.</summary>
        public static Margins HorizontalMargins(int margin) => new Margins(margin, 0, margin, 0);

        /// <summary>The margin at top and bottom, none left and right.</summary>
        public static Margins VerticalMargins(int margin) => new Margins(0, margin, 0, margin);
    }
}
