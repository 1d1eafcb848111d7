// Plain Android stand-in (stubs/): java.lang.Integer, a boxed int, named by the bindings as a map value.
namespace Java.Lang
{
    public partial class Integer : Java.Lang.Object
    {
        readonly int value;

        public Integer(int value) { this.value = value; }

        public int IntValue() => value;

        public override bool Equals(object obj) => obj is Integer other && other.value == value;

        public override int GetHashCode() => value;

        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
