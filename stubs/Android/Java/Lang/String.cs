// Plain Android stand-in (stubs/): a Java string, holding a .NET string.
namespace Java.Lang
{
    public sealed partial class String : Object, ICharSequence
    {
        public int Length() => value.Length;

        /// <summary>
        /// An out-of-range index throws IndexOutOfRangeException, not Java's
        /// StringIndexOutOfBoundsException.
        /// </summary>
        public char CharAt(int index) => value[index];

        public ICharSequence SubSequenceFormatted(int start, int end) => new String(value.Substring(start, end - start));

        public override bool Equals(object obj) => obj is String other && other.value == value;

        public override int GetHashCode() => value.GetHashCode();

        readonly string value;

        public String(string value) { this.value = value; }

        public override string ToString() => value;
    }
}
