using System;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
    /// <summary>A text row that also runs an action when its text is tapped.</summary>
    public class TextRowExtended : TextRow
    {
        public Action ClickAction { get; set; }

        public TextRowExtended(string text) : base(text)
        {
        }

        public TextRowExtended(string text, float textSize, SystemFontWeight textFontWeight, ColorInfo textColor) : base(text, textSize, textFontWeight, textColor)
        {
        }
    }
}
