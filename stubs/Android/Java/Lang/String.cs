// Plain Android stand-in (stubs/): a Java string, holding a .NET string.
namespace Java.Lang
{
    public sealed partial class String : Object
    {
        readonly string value;

        public String(string value) { this.value = value; }

        public override string ToString() => value;
    }
}
