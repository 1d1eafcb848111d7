/*
 * Holds one run of text with its own weight, colour, size and alignment. The typeface is not
 * stored but looked up from FontWeight on every read of Font.
 */
using System;

namespace AlreTor.BLL.Text
{
    public partial class AttributedTextItem
    {   
        public string Text { get; set; }

        public Android.Graphics.Typeface Font
        {
            get { return SSLib.AppResources.GetAppFont(FontWeight); }
        }

        /// <summary>
        /// The defaults are regular weight, black and size 14; Alignment keeps its type's default
        /// value.
        /// </summary>
        public SystemFontWeight FontWeight { get; set; } = SystemFontWeight.Regular;
        public Drawing.ColorInfo TextColor { get; set; } = Drawing.ColorInfo.Black;
        
        public float TextSize { get; set; } = 14;

        public TextAlignment Alignment { get; set; }
    }

    public class AttributedTextItemExtended : AttributedTextItem
    {
        public Action ClickAction { get; set; }
    }
}
