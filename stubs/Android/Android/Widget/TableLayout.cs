// Plain Android stand-in (stubs/): table layouts (rows of cells), plain linear layouts here.
namespace Android.Widget
{
    public partial class TableLayout : LinearLayout
    {
        public TableLayout(Android.Content.Context context) : base(context) { Orientation = Orientation.Vertical; }

        public bool StretchAllColumns { get; set; }

        public bool ShrinkAllColumns { get; set; }

        /// <summary>
        /// Empty, so no column is marked, unlike Android's TableLayout, which records the column
        /// and stretches it when laying out rows.
        /// </summary>
        public void SetColumnStretchable(int columnIndex, bool isStretchable) { }

        /// <summary>
        /// Empty, so no column is marked shrinkable, unlike Android, which records it for layout.
        /// </summary>
        public void SetColumnShrinkable(int columnIndex, bool isShrinkable) { }

        public new partial class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public partial class TableRow : LinearLayout
    {
        public TableRow(Android.Content.Context context) : base(context) { Orientation = Orientation.Horizontal; }

        public new partial class LayoutParams : LinearLayout.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float initWeight) : base(width, height) { Weight = initWeight; }
        }
    }
}
