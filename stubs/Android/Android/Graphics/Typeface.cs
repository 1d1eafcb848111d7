// Plain Android stand-in (stubs/): a font face. Nothing draws, so a typeface is only a handle.
namespace Android.Graphics
{
    public partial class Typeface : Java.Lang.Object
    {
        Typeface(string familyName, TypefaceStyle style)
        {
            FamilyName = familyName;
            Style = style;
        }

        public string FamilyName { get; }

        public TypefaceStyle Style { get; }

        public bool IsBold => Style == TypefaceStyle.Bold || Style == TypefaceStyle.BoldItalic;

        public bool IsItalic => Style == TypefaceStyle.Italic || Style == TypefaceStyle.BoldItalic;

        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);

        public static Typeface DefaultBold { get; } = new Typeface("sans-serif", TypefaceStyle.Bold);

        public static Typeface SansSerif { get; } = Default;

        public static Typeface Monospace { get; } = new Typeface("monospace", TypefaceStyle.Normal);

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface(familyName, style);

        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.FamilyName ?? "sans-serif", style);

        public static Typeface DefaultFromStyle(TypefaceStyle style) => new Typeface("sans-serif", style);

        /// <summary>No font files here: a font from the assets is a typeface named after its file.</summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path, TypefaceStyle.Normal);
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }
}
