using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.DataSet
{
    /// <summary>
    /// One line of styled text in a list tile, header or two-column block. Colour defaults to the
    /// app's default text colour; a null alignment leaves the label's own alignment.
    /// </summary>
    public partial class TextRow
    {
        public string Text { get; set; }

        public float TextSize { get; set; } = 14f;

        public SystemFontWeight TextFontWeight { get; set; } = SystemFontWeight.Regular;

        public ColorInfo TextColor { get; set; } = SSLib.AppResources.GetDefaultTextColor();

        public TextAlignment? TextAlignment { get; set; }

        public float LineSpacing { get; set; }

        public TextRow()
        {
        }

        public TextRow(string text)
        {
            Text = text;
        }

        public TextRow(string text, float textSize, SystemFontWeight textFontWeight, ColorInfo textColor)
        {
            Text = text;
            TextSize = textSize;
            TextFontWeight = textFontWeight;
            TextColor = textColor;
        }

        public float PaddingBottom { get; set; }

        public TextRow(string text, float fontSize, SystemFontWeight fontWeight, ColorInfo textColorInfo, float paddingBottom)
            : this(text, fontSize, fontWeight, textColorInfo)
        {
            PaddingBottom = paddingBottom;
        }
    }
}
