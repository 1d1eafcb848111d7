/*
 * Turns a ColorInfo back into an Android Color. Null, transparent, opaque white and opaque black
 * get fixed results; any other color is built from its channels with the fractional alpha scaled
 * back toward 0..255.
 */
using System;
using Android.Graphics;
using AlreTor.BLL.Drawing;
using Exception = System.Exception;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class ColorInfoExtensions
    {
        public static Color ToColor(this ColorInfo c)
        {
            if (c == null)
                return default(Color);
            if (c.IsTransparent)
                return Color.Transparent;
            if (c.IsWhite && c.IsOpaque)
                return Color.White;
            if (c.IsBlack && c.IsOpaque)
                return Color.Black;

            int alpha = ((c.A * 255).CeilingedInt());
            return new Color(c.R, c.G, c.B, alpha);
        }

        public static Color NativeColor(this ColorInfo c)
        {
            return c.ToColor();
        }
    }
}
