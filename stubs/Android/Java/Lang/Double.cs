// Plain Android stand-in (stubs/): java.lang.Double, a boxed double, named by the bindings as a parameter.
namespace Java.Lang
{
    public partial class Double : Java.Lang.Object
    {
        readonly double value;

        public Double(double value) { this.value = value; }

        public double DoubleValue() => value;

        public override bool Equals(object obj) => obj is Double other && other.value == value;

        public override int GetHashCode() => value.GetHashCode();

        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
