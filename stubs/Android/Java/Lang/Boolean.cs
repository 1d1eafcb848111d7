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

        public override bool Equals(object obj) => obj is Boolean other && other.value == value;

        /// <summary>
        /// Gives .NET's 1 or 0, not Java's 1231 or 1237.
        /// </summary>
        public override int GetHashCode() => value.GetHashCode();

        public override string ToString() => value ? "true" : "false";
    }
}
