/*
 * Turns a Unicode code point, given as an int or as "U+" hex text, into the string for that
 * character.
 */
using System;
using System.Text;
using System.Globalization;

namespace AlreTor.BLL.Text
{
    public class Emoji
    {
        readonly int[] _codes;

        public Emoji(int code)
        {
            _codes = new [] {code};
        }

        /// <summary>
        /// Only text that starts with "U+" is parsed; any other text gives code 0. For example,
        /// "U+1F600" gives 0x1F600. Non-hex text after the prefix makes int.Parse throw
        /// FormatException.
        /// </summary>
        public Emoji(string code)
        {
            int c = 0;
            if (code.StartsWith("U+"))
                c = int.Parse(code.Substring(2), NumberStyles.HexNumber);
                
            _codes = new [] { c };
        }

        public override string ToString()
        {
            if (_codes == null)
                return string.Empty;

            var sb = new StringBuilder(_codes.Length);

            foreach (int code in _codes)
                sb.Append(Char.ConvertFromUtf32(code));

            return sb.ToString();
        }
    }
}
