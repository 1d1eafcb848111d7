// Plain Android stand-in (stubs/): java.lang.Long and java.lang.Float, boxed numbers.
namespace Java.Lang
{
    public sealed partial class Long : Object
    {
        readonly long value;

        public Long(long value) { this.value = value; }

        public long LongValue() => value;

        public static Long ValueOf(long l) => new Long(l);

        public override bool Equals(object obj) => obj is Long other && other.value == value;

        public override int GetHashCode() => value.GetHashCode();

        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed partial class Float : Object
    {
        readonly float value;

        public Float(float value) { this.value = value; }

        public float FloatValue() => value;

        /// <summary>
        /// Unlike Java's Float.equals, NaN never equals NaN here and 0.0 equals -0.0.
        /// </summary>
        public override bool Equals(object obj) => obj is Float other && other.value == value;

        public override int GetHashCode() => value.GetHashCode();

        public override string ToString() => value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
}
