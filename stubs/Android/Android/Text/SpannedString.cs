// Plain Android stand-in (stubs/): an unchangeable spanned text; it keeps its text.
namespace Android.Text
{
    public sealed partial class SpannedString : Java.Lang.Object, ISpanned
    {
        readonly string text;

        public SpannedString(string text) { this.text = text ?? ""; }

        public override string ToString() => text;
    }
}
