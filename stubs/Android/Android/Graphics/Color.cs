// Plain Android stand-in (stubs/): a colour of four 8-bit channels.
namespace Android.Graphics
{
    public partial struct Color
    {
        public Color(int r, int g, int b) : this(r, g, b, 255) { }

        public Color(int r, int g, int b, int a)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color White => new Color(255, 255, 255);

        /// <summary>A colour from its packed ARGB value.</summary>
        public Color(int argb) : this((argb >> 16) & 0xFF, (argb >> 8) & 0xFF, argb & 0xFF, (argb >> 24) & 0xFF) { }

        public static Color Black => new Color(0, 0, 0);
        public static Color Transparent => new Color(0, 0, 0, 0);
        public static Color Red => new Color(255, 0, 0);
        public static Color Green => new Color(0, 255, 0);
        public static Color Blue => new Color(0, 0, 255);
        public static Color Yellow => new Color(255, 255, 0);
        public static Color Orange => new Color(255, 165, 0);
        public static Color Gray => new Color(128, 128, 128);
        public static Color DarkGray => new Color(169, 169, 169);
        public static Color LightGray => new Color(211, 211, 211);

        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        public static int GetAlphaComponent(int color) => (color >> 24) & 0xFF;
        public static int GetRedComponent(int color) => (color >> 16) & 0xFF;
        public static int GetGreenComponent(int color) => (color >> 8) & 0xFF;
        public static int GetBlueComponent(int color) => color & 0xFF;

        /// <summary>#RRGGBB or #AARRGGBB, as Android parses it.</summary>
        public static Color ParseColor(string colorString)
        {
            // Only hex forms parse here; Android also accepts colour names such as red or gray.
            if (string.IsNullOrEmpty(colorString) || colorString[0] != '#' || (colorString.Length != 7 && colorString.Length != 9))
                throw new Java.Lang.IllegalArgumentException("Unknown color");
            // Bad hex digits throw FormatException here instead of the IllegalArgumentException
            // Android gives.
            var value = System.Convert.ToUInt32(colorString.Substring(1), 16);
            if (colorString.Length == 7)
                value |= 0xFF000000;
            return new Color(unchecked((int)value));
        }

        public static implicit operator int(Color color) => color.ToArgb();

        public static bool operator ==(Color a, Color b) => a.ToArgb() == b.ToArgb();

        public static bool operator !=(Color a, Color b) => !(a == b);

        public override bool Equals(object obj) => obj is Color other && other == this;

        public override int GetHashCode() => ToArgb();

        public override string ToString() => $"Color [A={A}, R={R}, G={G}, B={B}]";

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;
    }
}
