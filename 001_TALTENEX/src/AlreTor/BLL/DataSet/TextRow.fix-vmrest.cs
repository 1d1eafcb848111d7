using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.DataSet
{
    public partial class TextRow
    {
        public float PaddingBottom { get; set; }

        public TextRow(string text, float fontSize, SystemFontWeight fontWeight, ColorInfo textColorInfo, float paddingBottom)
            : this(text, fontSize, fontWeight, textColorInfo)
        {
            PaddingBottom = paddingBottom;
        }
    }
}
