/*
 * Holds a font size, a colour and bold and shadow flags. Each constructor fills only the values it
 * takes and falls back to size 13, black and false.
 */
using Android.Graphics;

namespace AlreTor.BLL.CurrentPlatform.Text
{
    public class FontInfo
    {
        public int Size { get; set; }

        public Color Color { get; set; }

        public bool Bold { get; set; }

        public bool Shadow { get; set; }

        /// <summary>
        /// Bold and Shadow stay at their default of false here.
        /// </summary>
        public FontInfo() 
        {
            Size = 13;
            Color = Color.Black;
        }

        /// <summary>
        /// Shadow is not set by this or the next two constructors, so it stays false.
        /// </summary>
        public FontInfo(int size)
        {
            Size = size;
            Color = Color.Black;
            Bold = false;
        }

        public FontInfo(int size, Color color)
        {
            Size = size;
            Color = color;
            Bold = false;
        }

        public FontInfo(int size, Color color, bool bold)
        {
            Size = size;
            Color = color;
            Bold = bold;
        }

        public FontInfo(int size, Color color, bool bold, bool shadow)
        {
            Size = size;
            Color = color;
            Bold = bold;
            Shadow = shadow;
        }
    }
}
