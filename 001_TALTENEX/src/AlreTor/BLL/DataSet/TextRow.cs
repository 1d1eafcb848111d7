using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.DataSet
{
    /// <summary>
    /// One line of text in a list tile or form, with how it is drawn: size, weight and colour.
    /// A row made from text alone gets regular black text of DefaultTextSize.
    /// </summary>
    public class TextRow
    {
        public const float DefaultTextSize = 14;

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

        public string Text { get; set; }

        public float TextSize { get; set; } = DefaultTextSize;

        public SystemFontWeight TextFontWeight { get; set; } = SystemFontWeight.Regular;

        public ColorInfo TextColor { get; set; } = ColorInfo.Black;

        /// <summary>
        /// Extra space before the row, in pixels.
        /// </summary>
        public float LineSpacing { get; set; }
    }
}
