/*
 * Describes a text style: size in raw and scaled forms, bold and italic flags, colours and
 * alignment. It can turn its size into a RelativeSizeSpan against a base size.
 */
using Android.Graphics;
using Android.Text.Style;
using Android.Util;
using Android.Views;

using AlreTor.BLL.CurrentPlatform.Helpers;

namespace AlreTor.BLL.CurrentPlatform.Text
{
    public class TextStyleSettings
    {
        public float Size { get; set; }

        public float SizeRaw { get; set; }

        /// <summary>
        /// Converts SizeRaw from sp to pixels using the shared display metrics. SizeDip does the
        /// same for dp.
        /// </summary>
        public float SizeSp
        {
            get
            {
                return TypedValue.ApplyDimension(ComplexUnitType.Sp, SizeRaw, DisplayHelper.SharedInstance.Metrics);
            }
        }

        public float SizeDip
        {
            get
            {
                return TypedValue.ApplyDimension(ComplexUnitType.Dip, SizeRaw, DisplayHelper.SharedInstance.Metrics);
            }
        }

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public TypefaceStyle TypefaceStyle { 
            get {
                // Maps the two flags onto the four typeface styles.
                return this.Bold ? (this.Italic ? TypefaceStyle.BoldItalic : TypefaceStyle.Bold) : (this.Italic ? TypefaceStyle.Italic : TypefaceStyle.Normal);
            }
        }

        public Color Color { get; set; }

        public GravityFlags TextAlignment { get; set;} = GravityFlags.Left;

        public Color BackgroundColor { get; set; } = Color.Transparent;

        public float RelativeSizeProportion { get; set; }

        public RelativeSizeSpan SizeSpan { get; set;  }

        /// <summary>
        /// The proportion is SizeRaw over baseSize. SizeRaw is then rebuilt from it and rounded up
        /// to a whole number, so a SizeRaw of 15.5 on a base of 14 becomes 16, while the span keeps
        /// the unrounded ratio.
        /// </summary>
        public void CalculateRelativeSizeProportion (float baseSize)
        {
            this.RelativeSizeProportion = (this.SizeRaw / baseSize);
            this.SizeRaw = (baseSize * this.RelativeSizeProportion).Ceilinged().ToInt();

            this.SizeSpan = new RelativeSizeSpan(this.RelativeSizeProportion);
        }

        public void CalclulateRelativeSizeProportion(float baseSize)
        {
            this.RelativeSizeProportion = (this.SizeRaw / baseSize);
            this.SizeRaw = (baseSize * this.RelativeSizeProportion).Ceilinged().ToInt();

            this.SizeSpan = new RelativeSizeSpan(this.RelativeSizeProportion);
        }

        /// <summary>
        /// This version reads and rounds Size instead of SizeRaw.
        /// </summary>
        public void CalclulateRelativeSizeProportion(int baseSize)
        {
            this.RelativeSizeProportion = (((float)this.Size) / baseSize);
            this.Size = (baseSize * this.RelativeSizeProportion).Ceilinged().ToInt();

            this.SizeSpan = new RelativeSizeSpan(this.RelativeSizeProportion);
        }
    }
}
