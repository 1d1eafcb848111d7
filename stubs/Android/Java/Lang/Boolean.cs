// Plain Android stand-in (stubs/): java.lang.Boolean, a boxed bool.
namespace Java.Lang
{
    public sealed partial class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true);
        public static readonly Boolean False = new Boolean(false);

        readonly bool value;

        public Boolean(bool value) { this.value = value; }

        public bool BooleanValue() => value;
    }
}
