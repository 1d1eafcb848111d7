using System;
using System.Globalization;

namespace AlreTor.BLL.Drawing
{
    /// <summary>
    /// A platform-neutral colour: red, green and blue from 0 to 255 and alpha from 0 (transparent)
    /// to 1 (opaque). The platform layer turns it into a native colour (ToColor, NativeColor).
    /// </summary>
    public class ColorInfo
    {
        static readonly Random random = new Random();

        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
        public float A { get; set; } = 1f;

        public ColorInfo()
        {
        }

        /// <summary>A grey: the same value in all three channels, opaque.</summary>
        public ColorInfo(int gray) : this(gray, gray, gray)
        {
        }

        public ColorInfo(int r, int g, int b) : this(r, g, b, 1f)
        {
        }

        public ColorInfo(int r, int g, int b, float a)
        {
            R = Clamp(r);
            G = Clamp(g);
            B = Clamp(b);
            A = Math.Max(0f, Math.Min(1f, a));
        }

        /// <summary>Parses a colour string, see FromColorString.</summary>
        public ColorInfo(string colorString)
        {
            var c = Parse(colorString);
            R = c.R;
            G = c.G;
            B = c.B;
            A = c.A;
        }

        public static ColorInfo Transparent => new ColorInfo(0, 0, 0, 0f);
        public static ColorInfo Black => new ColorInfo(0, 0, 0);
        public static ColorInfo White => new ColorInfo(255, 255, 255);
        public static ColorInfo RGB_235 => new ColorInfo(235);

        public bool IsTransparent => A <= 0f;
        public bool IsOpaque => A >= 1f;
        public bool IsWhite => R == 255 && G == 255 && B == 255;
        public bool IsBlack => R == 0 && G == 0 && B == 0;

        /// <summary>
        /// Black on a light colour, white on a dark one, judged by the perceived brightness
        /// (0.299 R + 0.587 G + 0.114 B) against the middle of the range.
        /// </summary>
        public ColorInfo PreferredTextColor
        {
            get
            {
                var brightness = 0.299 * R + 0.587 * G + 0.114 * B;
                return brightness > 127.5 ? Black : White;
            }
        }

        /// <summary>The channels as [R, G, B].</summary>
        public int[] GetRGB() => new[] { R, G, B };

        public static ColorInfo FromRGB(int gray) => new ColorInfo(gray);

        public static ColorInfo FromRGB(int r, int g, int b) => new ColorInfo(r, g, b);

        public static ColorInfo FromRGBA(int gray, float a) => new ColorInfo(gray, gray, gray, a);

        public static ColorInfo FromRGBA(int r, int g, int b, float a) => new ColorInfo(r, g, b, a);

        /// <summary>The same colour with another alpha.</summary>
        public static ColorInfo FromColorInfo(ColorInfo color, float a) => new ColorInfo(color.R, color.G, color.B, a);

        public static ColorInfo FromHex(string hex) => Parse(hex);

        /// <summary>
        /// Parses "RGB", "RRGGBB" or "AARRGGBB" hex digits, with or without a leading '#'.
        /// Null or blank gives null; anything else that is not such a string throws a FormatException.
        /// </summary>
        public static ColorInfo FromColorString(string colorString) => Parse(colorString);

        public static ColorInfo Random()
        {
            lock (random)
            {
                return new ColorInfo(random.Next(256), random.Next(256), random.Next(256));
            }
        }

        public override string ToString() => $"#{(int)Math.Round(A * 255):X2}{R:X2}{G:X2}{B:X2}";

        static ColorInfo Parse(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return null;
            var hex = s.Trim().TrimStart('#');
            if (hex.Length == 3)
                hex = $"{hex[0]}{hex[0]}{hex[1]}{hex[1]}{hex[2]}{hex[2]}";
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
                throw new FormatException($"Not a colour: '{s}'");
            var a = hex.Length == 8 ? (v >> 24) / 255f : 1f;
            return new ColorInfo((int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF), a);
        }

        static int Clamp(int channel) => Math.Max(0, Math.Min(255, channel));
    }
}
