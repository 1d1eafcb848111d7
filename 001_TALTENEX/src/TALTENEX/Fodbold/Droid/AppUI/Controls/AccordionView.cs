/*
 * Holds the style settings that AccordionScrollView reads when it builds its header, scroll view
 * and cells; it has no logic of its own.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    public class AccordionView : SSConstraintLayout
    {
        #region Properties

        /// <summary>
        /// Background for the header and scroll view in the styles that use it.
        /// </summary>
        public ColorInfo ListColor { get; set; }

        public ColorInfo CellTintColor { get; set; }
        public int CellCornerRadius { get; set; }
        /// <summary>
        /// Height of the spacer added after each cell; 0 adds none.
        /// </summary>
        public int CellSpacing { get; set; }
        /// <summary>
        /// Only Left and Right are applied, as horizontal cell margins.
        /// </summary>
        public Margins CellPadding { get; set; }
        public Typeface CellTitleFont { get; set; }
        public float CellTitleFontSize { get; set; }
		public Typeface CellExpandedTitleFont { get; set; }
        public float CellExpandedTitleFontSize { get; set; }
        public Typeface CellSubtitleFont { get; set; }
        public float CellSubtitleFontSize { get; set; }
		public Color CellCustomSeparatorColor { get; set; }
		public int CellCustomSeparatorThickness { get; set; }

        #endregion

        public AccordionView(Context context) : base(context)
        {
        }

    }
}
