// Plain Android stand-in (stubs/): a URI keeps the text it was parsed from.
namespace Android.Net
{
    public abstract partial class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        sealed partial class StringUri : Uri
        {
            readonly string value;

            public StringUri(string value) { this.value = value; }

            public override string ToString() => value;
        }
    }
}
