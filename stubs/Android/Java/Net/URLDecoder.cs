// Plain Android stand-in (stubs/): java.net.URLDecoder: '+' is a space, %XX escapes are bytes of
// the given charset; a broken escape throws, as in Java.
using System;
using System.Collections.Generic;
using System.Text;

namespace Java.Net
{
    public partial class URLDecoder : Java.Lang.Object
    {
        public static string Decode(string s, string enc)
        {
            var encoding = Encoding.GetEncoding(enc);
            var result = new StringBuilder();
            var bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '%')
                {
                    // Unlike Java, a space beside one hex digit parses, as HexNumber allows white
                    // space; the throw is .NET's ArgumentException.
                    if (i + 2 >= s.Length || !byte.TryParse(s.AsSpan(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out var b))
                        throw new ArgumentException("URLDecoder: Illegal hex characters in escape (%) pattern");
                    bytes.Add(b);
                    i += 2;
                    continue;
                }
                if (bytes.Count > 0)
                {
                    result.Append(encoding.GetString(bytes.ToArray()));
                    bytes.Clear();
                }
                result.Append(s[i] == '+' ? ' ' : s[i]);
            }
            if (bytes.Count > 0)
                result.Append(encoding.GetString(bytes.ToArray()));
            return result.ToString();
        }
    }
}
