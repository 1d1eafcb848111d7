/*
 * Extension methods, mostly on string, for formatting text, parsing numbers, enums and dates,
 * testing URLs, e-mail addresses and file paths, wrapping text in HTML or stripping markup,
 * encoding to Base64 or URL form, and fuzzy matching. Most methods stand alone, and many overloads
 * only forward to a fuller overload with defaults filled in, such as ToHtml with "helvetica" or
 * ToHtmlWithViewportMetaTag with scales 1 and 10. Many conversions catch exceptions and return a
 * fallback instead, such as 0, null, default(T) or the input unchanged, and some also write the
 * message to the console. The encryption helpers forward to Cryptographer, and the HTML viewport
 * wrappers and IsAppDeepLink read SSLib.AppResources. The class's only static field is one
 * compiled regex.
 */
using AlreTor.BLL.Security;

using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Text.Json;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;

namespace AlreTor.BLL
{
	/// <summary>
	/// Holds only static extension methods and one cached Regex, so no call depends on an earlier
	/// one and the methods can be used in any order.
	/// </summary>
	public static class StringExtensions
	{
		public static string TimeWithPrefix(this string timeString)
        {
            // "Kl." is the default prefix; all prefix handling is done in the two-argument
            // overload.
            return timeString.TimeWithPrefix("Kl.");
        }

        /// <summary>
        /// A null time yields the placeholder "-- : --" rather than throwing. The prefix check
        /// ignores case, so "kl. 10:00" comes back unchanged, while "10:00" becomes "Kl. 10:00". An
        /// empty prefix always matches, so the input is returned as is.
        /// </summary>
        public static string TimeWithPrefix(this string timeString, string prefix)
        {
            if(timeString == null) { return "-- : --"; }

            if (timeString.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                return timeString;
            else
                return prefix + " " + timeString;
        }

        public static string Append(this string str, string s)
        {
            // Concatenation treats a null operand as empty, so null.Append("x") gives "x" without
            // throwing.
            return str + s;
        }

        public static string Append(this string str, string s, bool withSpace)
        {
            // With withSpace, "a".Append("b", true) gives "a b"; otherwise it forwards to the
            // plain overload and gives "ab".
            if (withSpace)
                return str + " " + s;
            else
                return str.Append(s);
        }

        public static string Chunk(this string s, int len)
        {
            // Substring throws ArgumentOutOfRangeException when len is negative or longer than the
            // string, so callers must keep len between 0 and s.Length.
            return s.Substring(0, len);
        }

        /// <summary>
        /// Re-serializes the XML through XDocument, which indents child elements;
        /// XDocument.ToString leaves out any XML declaration. A null or malformed input is returned
        /// unchanged through the catch.
        /// </summary>
        public static string ToPrettyXml(this string str)
        {
            try
            {
                return XDocument.Parse(str).ToString();
            }
            catch
            {
                return str;
            }
        }

        public static string RemoveBackspaceXmlChar(this string text)
        {
            // Only this exact lowercase hex spelling of the backspace character reference is
            // removed; a decimal spelling is left in place.
            return text.Replace("&#x8;", "");
        }

        /// <summary>
        /// "hello" becomes "Hello" through FirstChar(true) plus the rest. An empty string is
        /// returned as is, and a null string throws on Length. The upper-casing uses the current
        /// culture.
        /// </summary>
        public static string CapitalizeFirstChar(this string str)
        {
            if (str.Length == 1) return str.ToUpper();
            if (str.Length > 1)
                return str.FirstChar(true) + str.Substring(1);
            return str;
        }

        /// <summary>
        /// Works in the same way as CapitalizeFirstChar: a single character is upper-cased and
        /// longer strings go through FirstChar(true).
        /// </summary>
        public static string UppercaseFirstChar(this string str)
        {
            if (str.Length == 1) return str.ToUpper();
            if (str.Length > 1)
                return str.FirstChar(true) + str.Substring(1);
            return str;
        }

        public static string LowercaseFirstChar(this string str)
        {
            if (str.Length == 1) return str.ToLower();
            // The first character is converted through ToLowerString and joined to the remainder
            // as a span, so the tail is not copied into a separate substring first.
            if (str.Length > 1)
                return string.Concat(str[0].ToLowerString(), str.AsSpan(1));
            return str;
        }

        public static string FirstChar(this string str)
        {
            // Forwards with upperCase false, so the first character keeps its case.
            return str.FirstChar(false);
        }

        public static string FirstChar(this string str, bool upperCase)
        {
            // An empty string is returned as itself. First() is LINQ over the characters, and
            // ToUpper uses the current culture.
            if (str.Length > 0)
            {
                if (!upperCase)
                    return str.First().ToString();
                else
                    return str.First().ToString().ToUpper();
            }
            return str;
        }

        /// <summary>
        /// Without a '.', the whole text is the first sentence. The catch only handles null.
        /// </summary>
        public static string FirstSentense(this string str)
        {
            try
            {
                // end + 1 keeps the period itself: in "Hi there. Bye." the first '.' is at index
                // 8, so Substring(0, 9) gives "Hi there.".
                int end = str.IndexOf('.');
                return end < 0 ? str : str.Substring(0, end + 1);
            }
            catch
            {
                return str;
            }
        }

        public static string FirstChunk(this string str, char separator)
        {
            try
            {
                // Split always returns at least one element, so a string without the separator
                // comes back whole: "a;b" with ';' gives "a", and "ab" gives "ab". A null input
                // throws inside the try and comes back as null.
                return str.Split(separator).FirstOrDefault();
            }
            catch
            {
                return str;
            }
        }

        public static string LastChar(this string str)
        {
            // An empty string is returned unchanged; a null string throws on Length.
            if (str.Length > 0)
                return str.Last().ToString();
            return str;
        }

        public static string LastTwo(this string str)
        {
            // Whitespace-only input yields "" rather than the input itself.
            if(str.IsNullEmptyOrWhiteSpace()) { return ""; }

            if (str.Length < 2) { return str; }

            // "ABCD" gives "CD"; a one-character string was already returned whole above.
            return str.Substring(str.Length - 2);
        }


        public static string FirstWord(this string str)
        {
            // Splits only on the space character, so leading spaces make the first element empty:
            // "  x".FirstWord() is "".
            return str.Split(' ').FirstOrDefault();
        }

        public static string WordAt(this string str, int index)
        {
            try
            {
                // Consecutive spaces produce empty entries that still count as positions: "a
                // b".WordAt(1) is "" and "a  b".WordAt(2) is "b".
                var words = str.Split(' ');
                return words[index];
            }
            catch (Exception ex)
            {
                // An index outside the word array or a null string lands here, so the caller gets
                // an empty string instead of an exception.
                Console.WriteLine(ex.Message);
                return string.Empty;
            }
        }

        public static string WithPrecedingTab(this string str)
        {
            return "\t" + str;
        }

        public static string WithPrecedingTabAndGreaterThan(this string str)
        {
            return "\t> " + str;
        }

        public static int ToInt(this string str)
        {
            try
            {
                // Blank input short-circuits to 0 without parsing. int.Parse uses the current
                // culture and throws on text such as "12x" or on values beyond int.MaxValue; both
                // reach the catch.
                return str.IsNullEmptyOrWhiteSpace() ? 0 : int.Parse(str);
            }
            catch (Exception e)
            {
                Console.WriteLine(
                    string.Format("Exception in ValvaVex.Extensions.ToInt() : {0}",
                         e.Message));
                // The fallback 0 cannot be told apart from a parsed "0", so callers that need to
                // know about failure should use ToNullableInt.
                return 0;
            }
        }

        public static bool ToBool(this string str)
        {
           // bool.Parse accepts "true" or "false" in any case with surrounding whitespace, and
           // throws on null or any other text; there is no catch here.
           return bool.Parse(str);
        }
        

        public static int? ToNullableInt(this string str)
        {
            try
            {
                // Blank, malformed and overflowing input all give null, so null means "no usable
                // number" without saying which case applied.
                return str.IsNullEmptyOrWhiteSpace() ? (int?)null : int.Parse(str);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static long ToLong(this string str)
        {
            // Only null maps to 0; "" or whitespace reaches long.Parse and throws FormatException.
            // Parsing uses the current culture.
            return long.Parse(str ?? "0");
        }

        public static long ToLong(this string str, bool invariantCulture)
        {
            // The invariant path treats blank input as 0, unlike the plain ToLong, which throws on
            // "".
            if (invariantCulture)
                return str.IsNullEmptyOrWhiteSpace() ? 0 : long.Parse(str, CultureInfo.InvariantCulture);

            return str.ToLong();
        }

        /// <summary>
        /// Enum.Parse accepts member names and numeric text, so with ignoreCase "red" maps to a
        /// member named Red. Any failure, including a null string, an unknown name or a T that is
        /// not an enum, returns default(T), the zero value of the enum.
        /// </summary>
        public static T ToEnum<T>(this string str, bool ignoreCase = true)
        {
            try
            {
                return (T)Enum.Parse(typeof(T), str, ignoreCase);
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static string DefaultIfNullEmptyOrWhiteSpace(this string s, string defaultString)
        {
            // Null, empty and whitespace-only strings are all replaced by defaultString.
            return (s.IsNullEmptyOrWhiteSpace() ? defaultString : s);
        }

        public static bool IsNullEmptyOrWhiteSpace(this string str)
        {
            // True for null, "" and strings made only of whitespace such as "\t\n"; the visibility
            // helpers below are built on this test.
            return string.IsNullOrEmpty(str) || string.IsNullOrWhiteSpace(str);
        }

        public static bool HasVisibleCharacters(this string str)
        {
            return !IsNullEmptyOrWhiteSpace(str);
        }

        public static bool HasNoVisibleCharacters(this string str)
        {
            return str.IsNullEmptyOrWhiteSpace();
        }

        public static bool NotNullAndContains(this string str, string contains)
        {
            // Returns false for null or "" before Contains runs. The comparison is ordinal and
            // case-sensitive, an empty contains matches any non-empty str, and a null contains
            // makes string.Contains throw.
            return !String.IsNullOrEmpty(str) && str.Contains(contains, StringComparison.Ordinal);
        }

        public static bool NotNullAndContains(this string str, string contains, StringComparison comparison)
        {
            return !String.IsNullOrEmpty(str) && str.Contains(contains, comparison);
        }

        public static bool NotNullAndStartsWith(this string str, string contains)
        {
            return !String.IsNullOrEmpty(str) && str.StartsWith(contains, StringComparison.Ordinal);
        }

        public static bool NotNullAndEndsWith(this string str, string contains)
        {
            return !String.IsNullOrEmpty(str) && str.EndsWith(contains, StringComparison.Ordinal);
        }

        public static bool NotNullAndEqualsLength(this string str, int length)
        {
            // An empty string is rejected first, so a length of 0 never yields true.
            return !String.IsNullOrEmpty(str) && (str.Length == length);
        }

        public static bool HasVisibleCharactersAndIsDifferentFrom(this string str1, string str2)
        {
            // The != comparison is ordinal and case-sensitive, so "Abc" and "abc" count as
            // different.
            return !IsNullEmptyOrWhiteSpace(str1) && str1 != str2;
        }

        public static bool HasCharacters(this string str)
        {
            // Unlike HasVisibleCharacters, a whitespace-only string such as " " yields true here.
            if (string.IsNullOrEmpty(str)) return false;
            return str.Length > 0;
        }

        public static bool IsEmail(this string str, int tldMaxLength = 18)
        {
            if (str == null) return false;
            if (str.Length == 0) return false;

            var dotAsSign = ".@";
            if (str.Contains(dotAsSign)) return false;

            // A dot directly after the '@', as in "a@.b.com", is rejected here.
            var atAsdot = "@.";
            if (str.Contains(atAsdot)) return false;

            var splitted = str.Split('.');
            foreach (var s in splitted)
            {
                if (s.Length == 0) return false;
            }


            // tldMaxLength becomes the upper bound of the {2,n} quantifier, so the default 18
            // allows top-level domains of 2 to 18 letters. IgnoreCase lets lowercase input match
            // the uppercase classes.
            var pattern = @"^[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2," + tldMaxLength + "}$";
            return Regex.IsMatch(str, pattern, RegexOptions.IgnoreCase);
        }

        public static bool IsGif(this string path)
        {
            try
            {
                // Lower-casing the extension makes ".GIF" match. For null, GetExtension returns
                // null, ToLower throws, and the catch returns false.
                var extension = Path.GetExtension(path).ToLower();
                return extension == ".gif";
            }
            catch
            {
                return false;
            }
        }

        public static bool ContainsHtml(this string input, bool requireCloseTag)
        {
            if (string.IsNullOrEmpty(input)) return false;

            // With requireCloseTag, the backreference \1 demands a closing tag with the same name
            // as the opening one, so "<b>x</b>" matches and a lone "<br>" does not. Without
            // Singleline, the element must open and close on the same line.
            var pattern = requireCloseTag ? (@"<\s*([^ >]+)[^>]*>.*?<\s*/\s*\1\s*>") : @"<[^>]+>";
            return Regex.IsMatch(input, pattern, RegexOptions.IgnoreCase);
        }

        public static bool ContainsHtml(this string input)
        {
            if (string.IsNullOrEmpty(input)) return false;
            // The lazy "<.*?>" matches any '<' followed later by '>' on the same line, so "a < b >
            // c" also counts as HTML.
            var pattern = "<.*?>";
            return Regex.IsMatch(input, pattern);
        }

        /// <summary>
        /// Whether the address is one of the app's own deep links; the app decides through its
        /// AppResourceDelegate.
        /// </summary>
        public static bool IsAppDeepLink(this string url)
        {
            // When no AppResources object is set this returns false rather than throwing.
            return SSLib.AppResources != null && SSLib.AppResources.IsAppDeepLink(url);
        }

        /// <summary>
        /// allowRelative also accepts a scheme-relative address ("//host/path"), which opens over
        /// the page's own http or https.
        /// </summary>
        public static bool IsHttp(this string str, bool acceptSSL = true, bool allowRelative = false)
        {
            // Blank input is rejected first.
            if (IsNullEmptyOrWhiteSpace(str))
                return false;

            var tmp = str.Trim().ToLower();
            if (allowRelative && tmp.StartsWith("//", StringComparison.InvariantCulture))
                return true;
            if (tmp.StartsWith("http://", StringComparison.InvariantCulture))
                return true;

            if (acceptSSL)
                if (tmp.StartsWith("https://", StringComparison.InvariantCulture))
                    return true;

            return false;
        }

        public static bool IsFtp(this string str)
        {
            if (str == null)
                return false;

            return str.Trim().ToLower().StartsWith("ftp://", StringComparison.InvariantCulture);
        }

        public static bool IsMailTo(this string str)
        {
            if (str == null)
                return false;

            return str.Trim().ToLower().StartsWith("mailto:", StringComparison.InvariantCulture);
        }

        public static bool IsTel(this string str)
        {
            if (str == null)
                return false;

            return str.Trim().ToLower().StartsWith("tel:", StringComparison.InvariantCulture);
        }
        
        /// <summary>
        /// The extension comparison is case-sensitive, so "photo.JPG" is not matched. A path with a
        /// query such as "a.png?v=1" has the extension ".png?v=1" and is not matched either;
        /// WithoutQueryString strips the query first.
        /// </summary>
        public static bool IsImagePath(this string str)
        {
            if (str == null) return false;
            var extension = Path.GetExtension(str);
            return extension == ".jpg" || extension == ".jpeg" || extension == ".png";
        }

        public static bool IsPdfPath(this string str)
        {
            if (str == null) return false;
            var extension = Path.GetExtension(str);
            return extension == ".pdf";
        }

        public static bool IsExcelPath(this string str)
        {
            if (str == null) return false;
            var extension = Path.GetExtension(str);
            return extension == ".xls" || extension == ".xlsx";
        }

        /// <summary>
        /// xlsx is assigned on every path, including the null path, so callers can read it after
        /// any call.
        /// </summary>
        public static bool IsExcelPath(this string str, out bool xlsx)
        {
            if (str == null)
            {
                xlsx = false;
                return false;
            }
            var extension = Path.GetExtension(str);
            xlsx = extension == ".xlsx";
            return extension == ".xls" || xlsx;
        }

        public static bool IsWordPath(this string str)
        {
            if (str == null) return false;
            var extension = Path.GetExtension(str);
            return extension == ".doc" || extension == ".docx";
        }

        /// <summary>
        /// docx is assigned on every path, so it is false whenever the method returns false.
        /// </summary>
        public static bool IsWordPath(this string str, out bool docx)
        {
            if (str == null)
            {
                docx = false;
                return false;
            }
            var extension = Path.GetExtension(str);
            docx = extension == ".docx";
            return extension == ".doc" || docx;
        }

        public static bool IsDocPath(this string str)
        {
            // True when any of the PDF, Excel or Word checks matches, with the same case-sensitive
            // extension rules.
            return str.IsPdfPath() || str.IsExcelPath() || str.IsWordPath();
        }

        public static bool IsValidXml(this string s)
        {
            try
            {
                // Parse throws on null or on text that is not well-formed, and the catch turns
                // both into false. The parsed document is thrown away; ToXDocument keeps it.
                XDocument.Parse(s);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool ToXDocument(this string s, out XDocument doc)
        {
            try
            {
                doc = XDocument.Parse(s);
                return true;
            }
            catch
            {
                // doc is set to null on failure so the out parameter is assigned on every path.
                doc = null;
                return false;
            }
        }

        public static bool IsDigits(this string str, bool removeSpaces = true, bool trim = true)
        {
            if (str == null) return false;
            // The HasVisibleCharacters check also rejects whitespace-only strings, which would
            // otherwise become "" and fail the regex anyway.
            if (!str.HasVisibleCharacters()) return false;
            var pattern = @"^[0-9]+$";
            // Spaces are removed before trimming, so "12 34" becomes "1234" and yields true; with
            // removeSpaces false, the inner space makes the result false. The class [0-9] matches
            // only ASCII digits.
            var value = removeSpaces ? str.Replace(" ", "") : str;

            if (trim) value = value.Trim();


            return Regex.IsMatch(value, pattern);
        }

        public static string AppendQueryString(this string url, string key, string value)
        {
            // Chooses '?' for the first parameter and '&' afterwards: "a?x=1" with ("y", "2")
            // gives "a?x=1&y=2". Key and value are added as given, so callers encode them first,
            // for example with ToUrlEncoded. A null url throws on IndexOf.
            url += (url.IndexOf("?") == -1) ? "?" : "&";
            url += key + "=" + value;
            return url;
        }

        public static string WithoutQueryString(this string url)
        {
            var res = url;

            if (url == null) return res;

            if (url.Length == 0) return res;

            try
            {
                // Keeps only the part before the first '?': "p/f.png?v=2" gives "p/f.png". Null
                // and empty input are returned unchanged by the guards above.
                if (url.Contains('?'))
                    return url.Split('?')[0];
            }
            catch
            {
                return res;
            }
            return res;
        }

        public static string FileNameWithoutQueryString(this string url)
        {
            var res = url.WithoutQueryString();

            if (res != null)
            {
                if(res.Length > 0)
                    res = Path.GetFileName(res);
            }


            return res;
        }

        public static string GetRemoteGetDirectoryPath(this string str)
        {
            try
            {
                // Only http and https addresses go on; anything else returns null.
                if (!str.IsHttp()) return null;

                var uri = new Uri(new Uri(str), ".");
                return uri.OriginalString;
            }
            catch
            {
                return null;
            }
        }

        public static string RemoveSpacesAndTrim(this string str)
        {
            // Trims both ends and then removes every space; tabs inside the text stay. The
            // lower-cased variants below use the current culture.
            return str.Trim().Replace(" ", string.Empty);
        }

        public static string RemoveSpacesAndTrimLowerCased(this string str)
        {
            return str.Trim().Replace(" ", string.Empty).ToLower();
        }

        public static string RemoveSpacesAndCommasAndTrim(this string str)
        {
            return str.Trim().Replace(" ", string.Empty).Replace(",", string.Empty);
        }

        public static string RemoveSpacesAndCommasAndTrimLowerCased(this string str)
        {
            return str.Trim().Replace(" ", string.Empty).Replace(",", string.Empty).ToLower();
        }

        public static string RemoveCurlyBrackets(this string str)
        {
            return str.Replace("{", string.Empty).Replace("}", string.Empty);
        }

        public static string RemoveTrailingSlashTrim(this string str)
        {
            // TrimEnd removes every trailing slash, so "a/b// " gives "a/b".
            return str.Trim().TrimEnd('/');
        }

        public static string ReplaceDoubleSpaces(this string s)
        {
            return s.ReplaceDoubleSpaces(" ");
        }

        public static string ReplaceDoubleSpaces(this string s, string replacement)
        {
            // \s{2,} also matches tabs and newlines, so "a\t\nb" becomes "a b", while a single tab
            // between words is left alone.
            return Regex.Replace(s, @"\s{2,}", replacement);
        }

        public static string CleanUpAPNSToken(this string str)
        {
            // Drops angle brackets and spaces, so "<ab cd>" becomes "abcd".
            return str.Replace("<", string.Empty).Replace(">", string.Empty).Replace(" ", string.Empty);
        }

        public static string ToPhoneNumber(this string str)
        {
            var cleaned = str.Replace(" ", string.Empty);
            // Only an 8-character value is regrouped into pairs: "12345678" becomes "12 34 56 78".
            // Other lengths come back with their spaces removed. The characters are not checked to
            // be digits.
            if(cleaned.Length == 8)
            {
                var format = "{0} {1} {2} {3}";
                var parts = new object[4];
                parts[0] = cleaned.Substring(0, 2);
                parts[1] = cleaned.Substring(2, 2);
                parts[2] = cleaned.Substring(4, 2);
                parts[3] = cleaned.Substring(6, 2);
                return string.Format(format, parts);
            }
            return cleaned;
        }

        public static string EnsurePrefix(this string str, string prefix)
        {
            // The one-argument StartsWith compares with the current culture. A null str throws.
            return !str.StartsWith(prefix) ? string.Format("{0}{1}", prefix, str) : str;
        }

        public static string EnsureHttpPrefix(this string str)
        {
            return str.EnsurePrefix("http://");
        }

        public static string EnsureHttpsPrefix(this string str)
        {
            if (str.StartsWith("https://", StringComparison.Ordinal))
                return str;

            if (str.StartsWith("http://", StringComparison.Ordinal))
                return str.Insert(4, "s");

            return string.Format("https://{0}", str);
        }

        public static string EnsurePostfix(this string str, string postfix)
        {
            // Blank input is returned unchanged, so no postfix is added to "" or null; otherwise
            // "a" with "/" gives "a/".
            if (str.IsNullEmptyOrWhiteSpace())
                return str;

            return !str.EndsWith(postfix) ? string.Format("{0}{1}", str, postfix) : str;
        }

        /// <summary>
        /// Replaces the first head element with a fixed style head. The braces are written single,
        /// because this string is passed to string.Format only as an argument. When
        /// "&lt;head&gt;" is missing, startIndex is -1 and Substring throws.
        /// </summary>
        public static string ReplaceNCNewsItemHtmlHead(this string str)
        {
            var head =
                "<head>" +
                "<style type=\"text/css\">" +
                "body {font-family: helvetica; font-size: 12;}" +
                "</style>" +
                "</head>";

            var startIndex = str.IndexOf("<head>");
            // Adding 7, the length of "</head>", makes the cut skip the closing tag as well: in
            // "<html><head>x</head><body>" startIndex is 6 and endIndex is 13 + 7 = 20, so the
            // result is "<html>" + head + "<body>".
            var endIndex = str.IndexOf("</head>") + 7;

            return string.Format("{0}{1}{2}",
                str.Substring(0, startIndex),
                head,
                str.Substring(endIndex));
        }

        /// <summary>
        /// Each byte is written in decimal: {1, 20} gives "1,20" with commas and "120" without
        /// them, where the byte boundaries can no longer be seen. A null array throws in the loop,
        /// and the catch leaves "" to be returned.
        /// </summary>
        public static string ToByteString(this byte[] bytes, bool commaSeparatet = true)
        {
            var result = "";
            try
            {
                foreach (var b in bytes)
                {
                    result += commaSeparatet ? b.ToString() + "," : b.ToString();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return result.TrimEnd(',');
        }

        public static string ToSecure(this string str)
        {
            // Forwards unchanged to Cryptographer.Encrypt; FromSecure forwards to Decrypt in the
            // same way, and the utf8 overloads pass the flag through.
            return Cryptographer.Encrypt(str);
        }

        public static string ToSecure(this string str, bool utf8)
        {
            return Cryptographer.Encrypt(str, utf8);
        }

        public static string FromSecure(this string str)
        {
            return Cryptographer.Decrypt(str);
        }

        public static string FromSecure(this string str, bool utf8)
        {
            return Cryptographer.Decrypt(str, utf8);
        }

        public static string ToUrlEncoded(this string str)
        {
            // HttpUtility.UrlEncode writes a space as '+' and reserved characters as %xx escapes
            // with lowercase hex digits.
            return HttpUtility.UrlEncode(str);
        }

        public static string FromUrlEncoded(this string str)
        {
            return HttpUtility.UrlDecode(str);
        }

        public static string ToHtmlEncoded(this string str)
        {
            return HttpUtility.HtmlEncode(str);
        }

        public static string FromHtmlEncoded(this string str)
        {
            return HttpUtility.HtmlDecode(str);
        }

        public static string ToBase64(this string str)
        {
            try
            {
                // The text is taken as UTF-8 bytes: "hi" gives "aGk=". On failure the input itself
                // is returned, so the caller cannot tell the fallback from encoded output.
                var plainTextBytes = Encoding.UTF8.GetBytes(str);
                return Convert.ToBase64String(plainTextBytes);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in extension method String.ToBase64: {0}", e.Message);
                return str;
            }
        }

        public static string FromBase64(this string str)
        {
            try
            {
                // Decodes in two passes: GetCharCount sizes the buffer, then GetChars fills it, so
                // "aGk=" gives "hi". Text that is not valid Base64 makes FromBase64String throw,
                // and the input comes back unchanged.
                var decoder = new UTF8Encoding().GetDecoder();
                var todecode_byte = Convert.FromBase64String(str);
                var charCount = decoder.GetCharCount(todecode_byte, 0, todecode_byte.Length);
                var decoded_char = new char[charCount];
                decoder.GetChars(todecode_byte, 0, todecode_byte.Length, decoded_char, 0);
                return new String(decoded_char);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in extension method String.FromBase64: {0}", e.Message);
                return str;
            }
        }

        public static string ToBase64UrlEncoded(this string str)
        {
            try
            {
                // Base64 output can contain '+', '/' and '=', which have meaning in URLs, so it is
                // URL-encoded afterwards: "aGk=" becomes "aGk%3d".
                return str.ToBase64().ToUrlEncoded();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in extension method String.ToBase64UrlEncoded: {0}", e.Message);
                return str;
            }
        }

        public static string FromBase64UrlEncoded(this string str)
        {
            try
            {
                // Reverses ToBase64UrlEncoded in the opposite order. Since '+' was written as
                // "%2b", UrlDecode restores it instead of turning it into a space.
                return str.FromUrlEncoded().FromBase64();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error in extension method String.FromBase64UrlEncoded: {0}", e.Message);
                return str;
            }
            
        }

        /// <summary>
        /// "Buy tea" with the words "tea" and "cake" becomes "Buy #tea #cake": "tea" is tagged
        /// where it stands and "cake" is appended. Each word works on the result of the previous
        /// one.
        /// </summary>
        public static string ToHashTagged(this string str, string[] hashWords)
        {
            var res = str;
            foreach (var word in hashWords)
            {
                var hashed = string.Format("#{0}", word);
                // Words already present get a leading '#'. Missing words are appended, separated
                // by a space. The check ignores case, and so does ReplaceWholeWords, so a word
                // present only in another case is still hash-tagged.
                if (res.ContainsWholeWord(word, true))
                {
                    res = res.ReplaceWholeWords(word, hashed, true);
                }
                else
                {
                    res = string.Format("{0} {1}", res, hashed);
                }
            }
            return res;
        }

        /// <summary>
        /// word is placed in the pattern as regex text between \b anchors, so callers pass plain
        /// word characters. With ignoreCase, both sides are lower-cased before matching.
        /// </summary>
        public static bool ContainsWholeWord(this string str, string word, bool ignoreCase = false)
        {
            //recognizes all whole words only, within the input string
            //as opposed to string.contains(word), cat and catheter
            //would both return true, with this method "catheter" will NOT be true

            if (ignoreCase)
                return Regex.IsMatch(str.ToLower(), string.Format(@"\b{0}\b", word.ToLower()));

            return Regex.IsMatch(str, string.Format(@"\b{0}\b", word));
        }

        /// <summary>
        /// Every whole-word occurrence is replaced: "cat catheter" with "cat" and "#cat" gives
        /// "#cat catheter". replacement is a regex replacement string, so "$" sequences in it are
        /// read as substitutions.
        /// </summary>
        public static string ReplaceWholeWords(this string str, string word, string replacement, bool ignoreCase = false)
        {
            //recognizes all whole words only, within the input string
            //as opposed to string.contains(word), cat and catheter
            //would both return true, with this method "catheter" will NOT be true

            var replaced = ignoreCase ?
                Regex.Replace(str, string.Format(@"\b{0}\b", word), replacement, RegexOptions.IgnoreCase) :
                Regex.Replace(str, string.Format(@"\b{0}\b", word), replacement);

            return replaced;
        }

        public static string ParseHtmlBreakTags(this string str)
        {
            if (str == null)
                return str;

            // All three spellings of the break tag become CRLF: "a<br/>b<br>c" gives
            // "a\r\nb\r\nc".
            return str.Replace("<br/>", "\r\n")
                .Replace("<br />", "\r\n")
                .Replace("<br>", "\r\n");
        }

        public static string RemoveStartingHtmlBreakTags(this string str)
        {
            // The loop repeats until no break tag leads, so "<br><br/>x" becomes "x". A null str
            // throws on StartsWith.
            while (str.StartsWith("<br/>") || str.StartsWith("<br />") || str.StartsWith("<br>"))
            {
                if (str.StartsWith("<br>")) str = str.Remove(0, 4);
                if (str.StartsWith("<br/>")) str = str.Remove(0, 5);
                if (str.StartsWith("<br />")) str = str.Remove(0, 6);
            }
            return str;
        }

        public static string RemoveEndingHtmlBreakTags(this string str)
        {
            if (str != null)
            {
                // Mirrors RemoveStartingHtmlBreakTags at the end of the text, with a null guard,
                // so "x<br /><br>" becomes "x".
                while (str.EndsWith("<br/>") || str.EndsWith("<br />") || str.EndsWith("<br>"))
                {
                    if (str.EndsWith("<br>")) str = str.Substring(0, str.Length - 4);
                    if (str.EndsWith("<br/>")) str = str.Substring(0, str.Length - 5);
                    if (str.EndsWith("<br />")) str = str.Substring(0, str.Length - 6);
                }
            }
            return str;
        }

        public static string GetInnerHtml(this string str, string outermostTagName)
        {
            Match match;

            // Only the out Match is used; match.Success is the same value the call returns.
            var htmlTagMatched = str.HasOuterHtmlTag(outermostTagName, out match);

            // For "<div class='a'>x</div>" with "div", group 1 is "x". The (.*) is greedy, so
            // "<p>a</p><p>b</p>" yields "a</p><p>b". When the string is not wrapped in that tag it
            // is returned as is.
            if (match.Success) return match.Groups[1].Value;

            return str;
        }

        public static bool HasOuterHtmlTag(this string str, string name)
        {
            // ^ and $ require the string to begin with the opening tag and end with the closing
            // tag, so leading whitespace fails the match. The \b after the name keeps name "p"
            // from matching "<pre>", and Singleline lets the content span lines.
            var pattern = "^<" + name + @"\b[^>]*>(.*)</" + name + ">$";

            var match = Regex.Match(str, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            return match.Success;
        }

        public static bool HasOuterHtmlTag(this string str, string name, out Match match)
        {
            var pattern = "^<" + name + @"\b[^>]*>(.*)</" + name + ">$";

            match = Regex.Match(str, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            return match.Success;
        }

        public static string ToZeroIfEmpty(this string str)
        {
            // Blank input becomes the text "0", so it can go through later numeric parsing.
            return str.IsNullEmptyOrWhiteSpace() ? "0" : str;
        }

        public static string EmptyIfNull(this string str)
        {
            if (str == null) return string.Empty;
            return str;
        }

        public static string NullIfEmpty(this string str)
        {
            // Whitespace-only text is also turned into null, not only "".
            if (str.HasNoVisibleCharacters()) return null;
            return str;
        }

        public static string ValueOrPlaceholder(this string str, string placeholder)
        {
            if (str.NullOrEmpty())
                return placeholder;

            return str;
        }

        public static string ToEmptyGuidIfEmpty(this string str)
        {
            // Blank input becomes Guid.Empty written in the default hyphenated format.
            return str.IsNullEmptyOrWhiteSpace() ? Guid.Empty.ToString() : str;
        }

        public static string ToDefaultValueIfEmpty(this string str, string defaultValue)
        {
            return str.IsNullEmptyOrWhiteSpace() ? defaultValue : str;
        }

        public static string ToHtmlWithViewportMetaTag(this string bodyContent)
        {
            // Uses initial scale 1 and maximum scale 10.
            return bodyContent.ToHtmlWithViewportMetaTag(1, 10);
        }

        public static string ToHtmlWithViewportMetaTag(this string bodyContent, double initialScale, double maximumScale)
        {
            // SSLib.AppResources is dereferenced without a null check, so it must be set before
            // this is called; a null font-face CSS adds nothing to the head. The scales are
            // written with double.ToString, which uses the current culture.
            var customFont = SSLib.AppResources.GetHtmlFontFaceCSS() ?? "";
            var head = "<head><meta name='viewport' content='width=device-width, initial-scale=" + initialScale.ToString() + ",maximum-scale=" + maximumScale.ToString() + "'/>" + customFont + "</head>";
            return $"<html>{head}<body>{bodyContent}</body></html>";
        }

        public static string ToHtmlWithViewportMetaTag(this string bodyContent, bool useCustomFontIfAvailable)
        {
            return bodyContent.ToHtmlWithViewportMetaTag(1, 10, useCustomFontIfAvailable);
        }

        public static string ToHtmlWithViewportMetaTag(this string bodyContent, double initialScale, double maximumScale, bool useCustomFontIfAvailable)
        {
            // The app's font-face CSS is added only when useCustomFontIfAvailable is set.
            var customFontFace = useCustomFontIfAvailable ? (SSLib.AppResources.GetHtmlFontFaceCSS() ?? "") : "";
            var head = "<head><meta name='viewport' content='width=device-width, initial-scale=" + initialScale.ToString() + ",maximum-scale=" + maximumScale.ToString() + "'/>" + customFontFace + "</head>";
            string html;
            string fontFamily;
            string fontSize = ""; 
            if (useCustomFontIfAvailable)
            {
                // When the app has no regular font family, the system font family name is used.
                fontFamily = SSLib.AppResources.GetAppFontFamilyName(SystemFontWeight.Regular) ?? SSLib.AppResources.GetSystemFontFamilyName();
                html = $"<html>{head}<body style='font-family:{fontFamily}; font-size: {fontSize};'>{bodyContent}</body></html>";
            }
            else
            {
                // Without the custom font, the body always uses the system font family name.
                fontFamily = SSLib.AppResources.GetSystemFontFamilyName();
                html = $"<html>{head}<body style='font-family:{fontFamily}; font-size: {fontSize};'>{bodyContent}</body></html>";
            }
            return html;
        }

        /// <summary>
        /// Wraps the received string into HTML with the appropriate style parameters.
        /// </summary>
        /// <param name="bodyContent">The string that is wrapped and returned.</param>
        public static string ToHtml(this string bodyContent)
        {
            // Uses "helvetica" as the font family.
            return bodyContent.ToHtml("helvetica");
        }

        /// <summary>
        /// Wraps the received string into HTML with the appropriate style parameters.
        /// </summary>
        /// <param name="bodyContent">The string that is wrapped and returned.</param>
        /// <param name="fontFamily">Specifies the font family.</param>
        public static string ToHtml(this string bodyContent, string fontFamily)
        {
            // The doubled braces are escapes for string.Format and come out as single braces in
            // the CSS. bodyContent is passed as argument {1}, so braces inside it are not read as
            // format items.
            var html = "<html>" +
                "<head>" +
                "<style type=\"text/css\">" +
                "body {{font-family: {0};}}" +
                "</style>" +
                "</head>" +
                "<body>{1}</body>" +
                "</html>";

            return string.Format(html, fontFamily, bodyContent);
        }

        /// <summary>
        /// Wraps the received string into HTML with the appropriate style parameters.
        /// </summary>
        public static string ToHtmlIfNeeded(this string text)
        {
            // Uses "helvetica" as the font family.
            return text.ToHtmlIfNeeded("helvetica");
        }

        /// <summary>
        /// Wraps the received string into HTML with the appropriate style parameters.
        /// </summary>
        /// <param name="text">The string that is wrapped and returned.</param>
        /// <param name="fontFamily">Specifies the font family.</param>
        public static string ToHtmlIfNeeded(this string text, string fontFamily)
        {
            if (text == null) return null;

            // The check is case-sensitive and only looks for "<html>" or "<html ", so text with an
            // uppercase "<HTML>" tag is wrapped again.
            if (text.Contains("<html>") || text.Contains("<html "))
                return text;

            return text.ToHtml(fontFamily);
        }

        /// <summary>
        /// Wraps the received string into HTML with the appropriate style parameters.
        /// </summary>
        /// <param name="bodyContent">The string that is wrapped and returned.</param>
        /// <param name="fontSize">Specifies the font size.</param>
        public static string ToHtml(this string bodyContent, float fontSize, string fontSizeType = "px")
        {
            // Uses "helvetica" with the given size: 14 gives "font-size: 14px;".
            return bodyContent.ToHtml("helvetica", fontSize, fontSizeType);
        }

        /// <summary>
        /// Wraps the received string into HTML with the appropriate style parameters.
        /// </summary>
        /// <param name="bodyContent">The string that is wrapped and returned.</param>
        /// <param name="fontSize">Specifies the font size.</param>
        public static string ToHtml(this string bodyContent, string fontFamily, float fontSize, string fontSizeType = "px")
        {
            // In the interpolated string the doubled braces become literal CSS braces. fontSize is
            // written with the current culture and fontSizeType follows it directly, as in "12pt".
            var html = $"<html><head><style type=\"text/css\">body {{font-family: {fontFamily}; font-size: {fontSize}{fontSizeType};}}</style></head><body>{bodyContent}</body></html>";
            return html;
        }

        /// <summary>
        /// Wraps the received string into HTML with the appropriate style parameters.
        /// </summary>
        /// <param name="text">The string that is wrapped and returned.</param>
        public static string ToHtmlIfNeeded(this string text, float fontSize, string fontSizeType = "px")
        {
            // Uses "helvetica" as the font family.
            return text.ToHtmlIfNeeded("helvetica", fontSize, fontSizeType);
        }

        /// <summary>
        /// Wraps the received string into HTML with the appropriate style parameters.
        /// </summary>
        /// <param name="text">The string that is wrapped and returned.</param>
        public static string ToHtmlIfNeeded(this string text, string fontFamily, float fontSize, string fontSizeType = "px")
        {
            if (text == null) return null;

            // Same case-sensitive test as the two-argument overload: text that already has an html
            // tag is returned untouched.
            if (text.Contains("<html>") || text.Contains("<html "))
                return text;

            return text.ToHtml(fontFamily, fontSize, fontSizeType);
        }

        public static string GetCDATAInnerText(this string s, string defaultValue = "")
        {
            try
            {
                var cdata = "<![CDATA[";

                // The prefix (9 characters) and the trailing "]]>" (3 characters) are cut off by
                // position without checking that they are there: "<![CDATA[ hi ]]>" has length 16,
                // so Substring(9, 4) gives " hi ", trimmed to "hi". Input shorter than 12
                // characters makes the length negative, and the catch returns defaultValue.
                return s.Substring(cdata.Length, s.Length - (cdata.Length + 3)).Trim();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
        public static string CDataOrDefault(this string text, string defaultValue = null)
        {
            // Null text gives defaultValue; any other text, even "", is wrapped in CDATA markers.
            return text == null
                ? defaultValue
                : "<![CDATA[" + text + "]]>";
        }

        public static string Bracketized(this string s, bool allowDoubleBrackets = true)
        {
            // Only with allowDoubleBrackets false is text that already starts with '(' and ends
            // with ')' left alone; by default "(a)" becomes "((a))".
            if (s.StartsWith("(", StringComparison.Ordinal) && s.EndsWith(")", StringComparison.Ordinal) && !allowDoubleBrackets)
                return s;

            return string.Format("({0})", s);
        }

        public static string CurlyBracketized(this string s, bool allowDoubleBrackets = true)
        {
            if (s.StartsWith("{", StringComparison.Ordinal) && s.EndsWith("}", StringComparison.Ordinal) && !allowDoubleBrackets)
                return s;

            // Built by concatenation, so the braces are not read as format items.
            return "{" + s + "}";
        }

        public static string StripHtml(this string source)
        {
            try
            {
                // Line breaks become spaces first, so the later ".*" patterns, which run without
                // Singleline, can reach across what were separate lines.
                string result = source.Replace("\r", " ");
                result = result.Replace("\n", " ");
                result = result.Replace("\t", string.Empty);

                // Runs of spaces collapse to one, which also simplifies the tag patterns below.
                result = Regex.Replace(result, @"( )+", " ");
                // Opening and closing head tags are normalized so the next pattern can remove the
                // head with its content. The greedy .* removes everything from the first head tag
                // to the last closing one.
                result = Regex.Replace(result, @"<( )*head([^>])*>", "<head>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*head( )*>)", "</head>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<head>).*(</head>)", string.Empty, RegexOptions.IgnoreCase);

                // Script blocks are normalized and removed with their content in the same way as
                // the head.
                result = Regex.Replace(result, @"<( )*script([^>])*>", "<script>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*script( )*>)", "</script>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<script>).*(</script>)", string.Empty, RegexOptions.IgnoreCase);

                // Style blocks are normalized and removed with their content in the same way.
                result = Regex.Replace(result, @"<( )*style([^>])*>", "<style>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<( )*(/)( )*style( )*>)", "</style>", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"(<style>).*(</style>)", string.Empty, RegexOptions.IgnoreCase);

                // Layout tags become text breaks so the structure survives: a cell opening becomes
                // a tab, br and li become one CR, and div, tr and p become two CRs. Each pattern
                // matches any tag name beginning with those letters, so "<pre>" also counts as a
                // paragraph, while closing tags such as "</p>" are not matched because of the
                // slash.
                result = Regex.Replace(result, @"<( )*td([^>])*>", "\t", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<( )*br([^>])*>", "\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<( )*li([^>])*>", "\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<( )*div([^>])*>", "\r\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<( )*tr([^>])*>", "\r\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<( )*p([^>])*>", "\r\r", RegexOptions.IgnoreCase);
                // Every remaining tag is removed once the layout tags have been turned into
                // breaks.
                result = Regex.Replace(result, @"<[^>]*>", string.Empty, RegexOptions.IgnoreCase);

                result = Regex.Replace(result, @" ", " ", RegexOptions.IgnoreCase);
                // Typographic symbols are replaced with ASCII forms, such as a bullet with " * "
                // and the trademark sign with "(tm)".
                result = Regex.Replace(result, @"•", " * ", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"‹", "<", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"›", ">", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"™", "(tm)", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"⁄", "/", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"<", "<", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @">", ">", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"©", "(c)", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, @"®", "(r)", RegexOptions.IgnoreCase);
                // &amp; is decoded before the named letters, so "&amp;aring;" becomes "&aring;"
                // and then "å".
                result = Regex.Replace(result, @"&amp;", "&", RegexOptions.None);
                // The named Nordic letters are decoded here because the catch-all entity removal
                // below would otherwise drop them.
                result = Regex.Replace(result, @"&aelig;", "æ");
                result = Regex.Replace(result, @"&oslash;", "ø");
                result = Regex.Replace(result, @"&aring;", "å");
                // The pattern has two semicolons, so a plain "&AElig;" is not matched here. It is
                // dropped by the catch-all entity removal below instead.
                result = Regex.Replace(result, @"&AElig;;", "Æ");
                result = Regex.Replace(result, @"&Oslash;", "Ø");
                result = Regex.Replace(result, @"&Aring;", "Å");
                // Non-breaking space entities become plain spaces before the catch-all entity
                // removal.
                result = Regex.Replace(result, @"&nbsp;", " ");

                // Remove remaining entities
                result = Regex.Replace(result, @"&(.{2,6});", string.Empty, RegexOptions.IgnoreCase);

                // This double lines is because mac uses \r as \n (lf) and windows uses \r\n
                result = result.Replace("\n", "\r");
                // Remove the whitespace between empty lines
                result = Regex.Replace(result, "(\r)( )+(\r)", "\r\r", RegexOptions.IgnoreCase);
                // Spaces between tabs, and between a tab and a CR in either order, are removed so
                // the collapsing loop below sees plain runs.
                result = Regex.Replace(result, "(\t)( )+(\t)", "\t\t", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(\t)( )+(\r)", "\t\r", RegexOptions.IgnoreCase);
                result = Regex.Replace(result, "(\r)( )+(\t)", "\r\t", RegexOptions.IgnoreCase);
                // Tabs between two line breaks are dropped, and a run of tabs after a line break
                // is reduced to one tab.
                result = Regex.Replace(result, "(\r)(\t)+(\r)", "\r\r", RegexOptions.IgnoreCase); // Remove tabs between empty lines
                result = Regex.Replace(result, "(\r)(\t)+", "\r\t", RegexOptions.IgnoreCase); // Replace tabs between lines

                // Save one empty line between paragraphs
                string breaks = "\r\r\r";
                // The loop grows both patterns each pass, so runs of three or more CRs shrink to
                // two and runs of five or more tabs shrink to four. Six CRs become four on the
                // first pass, and the four-CR pattern of the second pass turns them into two.
                string tabs = "\t\t\t\t\t";
                for (int index = 0; index < result.Length; index++)
                {
                    result = result.Replace(breaks, "\r\r");
                    result = result.Replace(tabs, "\t\t\t\t");
                    breaks += "\r";
                    tabs += "\t";
                }

                return result;
            }
            catch
            {
                // Any failure, such as a null source, returns the original text.
                return source;
            }
        }

        /// <summary>
        /// Compiled once and shared by every call; Regex instances are safe to use from several
        /// threads for matching.
        /// </summary>
        static Regex regexCompiled = new Regex("<.*?>", RegexOptions.Compiled);

        public static string StripHtmlTags(this string source)
        {
            // The lazy "<.*?>" does not cross line breaks, so a tag split over two lines is kept.
            // A null source throws.
            return regexCompiled.Replace(source, string.Empty);
        }

        public static (string, bool) StripScriptTags(this string input, string replacement = "")
        {
            var stripped = input;
            var containsScriptTags = false;

            // Matches a complete script block on one line, including its content; without
            // Singleline it does not reach across line breaks.
            var pattern = @"<script[^>]*>.*?</script>";

            containsScriptTags = Regex.Match(stripped, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Success;
            
            // "a<script>x</script>b" becomes "ab" here, and the flag is already true.
            if(containsScriptTags)
            stripped = Regex.Replace(stripped, pattern, replacement, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Bare opening tags left over from blocks that the pattern did not match are removed
            // on their own.
            if (stripped.Contains("<script>", StringComparison.OrdinalIgnoreCase))
            {
                // Both the Contains check and Replace ignore case, so "<SCRIPT>" is removed as
                // well.
                stripped = stripped.Replace("<script>", replacement, StringComparison.OrdinalIgnoreCase);
                containsScriptTags = true;
            }

            // Bare closing tags are removed as well, and the flag reports that any script markup
            // was found.
            if (stripped.Contains("</script>", StringComparison.OrdinalIgnoreCase))
            {
                stripped = stripped.Replace("</script>", replacement, StringComparison.OrdinalIgnoreCase);
                containsScriptTags = true;
            }

            return (stripped, containsScriptTags);
        }


        public static string Flatten(this string str)
        {
            // Environment.NewLine is "\r\n" on Windows and "\n" elsewhere, so which breaks are
            // removed depends on the platform. Lines are joined with no separator: "a\nb" becomes
            // "ab" where the newline is "\n".
            return str.Replace(Environment.NewLine + Environment.NewLine + Environment.NewLine, "")
                          .Replace(Environment.NewLine + Environment.NewLine, "")
                          .Replace(Environment.NewLine, "");
        }

        public static string TrimFromUserInput(this string str)
        {
            // Removes leading and trailing whitespace, including tab, CR, LF, vertical tab and
            // form feed.
            return str.Trim().Trim(new char[] { '\t', '\r', '\n', '\v', '\x0C' });
        }

        public static string Truncate(this string value, int maxLength)
        {
            // "..." is added only when text is cut, so the result can be up to maxLength + 3
            // characters long: "abcdef" with 3 gives "abc...". A negative maxLength makes
            // Substring throw.
            if (!string.IsNullOrEmpty(value) && value.Length > maxLength)
            {
                value = value.Length <= maxLength ? value : value.Substring(0, maxLength);
                value += "...";
            }
            return value;
        }

        public static bool IsGuid(this string s)
        {
            Guid guid;
            // Guid.TryParse accepts several formats, with or without hyphens, braces or
            // parentheses; null gives false.
            return Guid.TryParse(s, out guid);
        }

        public static bool IsGuid(this string s, out Guid guid)
        {
            return Guid.TryParse(s, out guid);
        }

        public static bool IsXml(this string input)
        {
            input = input.Trim();
            // Checks only the first and last characters, not whether the XML is well-formed;
            // IsValidXml parses it. A null input throws on Trim.
            return input.StartsWith("<", StringComparison.Ordinal) && input.EndsWith(">", StringComparison.Ordinal);
        }

        public static bool IsJson(this string input)
        {
            input = input.Trim();
            // && binds tighter than ||, so the text must be either object-shaped or array-shaped:
            // "{}" and "[1]" pass, and "{]" fails. Only the shape is checked.
            return input.StartsWith("{", StringComparison.Ordinal) && input.EndsWith("}", StringComparison.Ordinal) ||
                   input.StartsWith("[", StringComparison.Ordinal) && input.EndsWith("]", StringComparison.Ordinal);
        }

        public static string JsonMinify(this string s)
        {
            try
            {
                // The first alternative captures a whole string literal, including escaped quotes
                // through \\., and puts it back with $1. Whitespace outside literals matches the
                // \s+ alternative with an empty group and is dropped: { "a b" : 1 } becomes {"a
                // b":1}.
                return Regex.Replace(s, @"(""(?:[^""\\]|\\.)*"")|\s+", "$1");
            }
            catch (Exception)
            {
                return s;
            }
        }

        public static string CleanUrl(this string s)
        {
            try
            {
                // Double backslashes are replaced first, so "\\" becomes one "/" rather than "//":
                // a\\b\c gives a/b/c. A null input is caught and gives "".
                return s.Replace(@"\\", "/").Replace(@"\", "/");
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }

        public static string DictionaryKeyFromUrl(this string s)
        {
            try
            {
                return s.Replace(':', '_').Replace('/', '_').Replace(' ', '_').Replace('~', '_').Replace('%', '_');
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }

        public static string CropToMax(this string s, int max, string trailingChars = "...")
        {
            try
            {
                // "abcdef" with max 3 gives "abc...", and trailingChars can be any text, including
                // "". A null s is caught and yields "".
                return s.Length > max
                    ? s.Substring(0, max) + trailingChars
                    : s;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }

        public static DateTime ToDateTimeFromISO8601ExtendedDateString(this string str)
        {
            // Forwards str to the DateTime extension, called on default(DateTime) as its receiver.
            return default(DateTime).FromISO8601ExtendedDateString(str);
        }

        public static DateTime ToDateTime(this string str)
        {
            return default(DateTime).FromDateString(str);
        }

        public static (bool, string) SaveToFile(this string content, string filenameWithoutExtension, Environment.SpecialFolder destinationFolder)
        {
            return content.SaveToFile(filenameWithoutExtension);
        }

        public static (bool, string) SaveToFile(this string content, string filenameWithoutExtension)
        {
            // The file always goes to the user's documents folder with ".txt" added. The full path
            // is returned whether or not the write worked, so callers can report where it was
            // meant to go.
            var destinationPathOut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), filenameWithoutExtension + ".txt");
            try
            {
                // WriteAllText overwrites any existing file with the same name and writes UTF-8.
                // Any exception ends with (false, path).
                File.WriteAllText(destinationPathOut, content, Encoding.UTF8);
            }
            catch
            {
                return (false, destinationPathOut);
            }
            return (true, destinationPathOut);
        }

        /// <summary>
        /// Tests, ignoring case, whether the pattern's characters appear in order in the searched
        /// string, not necessarily next to each other: "fb" matches "FooBar" and "bf" does not.
        /// </summary>
        public static bool IsFuzzySearchMatch(this string pattern, string stringToSearchIn)
        {
            var pIndex = 0;
            var sIndex = 0;
            var patternLength = pattern.Length;
            var stringLength = stringToSearchIn.Length;

            while (pIndex != patternLength && sIndex != stringLength)
            {
                // A matching character moves the pattern forward, and every character moves the
                // searched string forward, so each pattern character uses the earliest possible
                // position.
                if (char.ToLower(pattern[pIndex]) == char.ToLower(stringToSearchIn[sIndex]))
                {
                    pIndex++;
                }
                sIndex++;
            }

            // An empty pattern or an empty searched string always gives false, even though an
            // empty pattern is trivially in order.
            return (patternLength != 0 && stringLength != 0) && pIndex == patternLength;
        }


        /// <summary>
        /// Runs the same in-order match while building a score: unmatched characters cost 1 each, a
        /// late first match costs up to 9, and matches after a space, an underscore or a
        /// lower-to-upper change earn bonuses. "ab" in "ab" scores 15, "b" in "ab" scores -4, and
        /// "b" in "aB" scores 6 because of the uppercase bonus.
        /// </summary>
        public static bool IsFuzzySearchMatch(this string pattern, string stringToSearchIn, out int outScore)
        {
            var patternIndex = 0;
            var stringIndex = 0;
            var patternLength = pattern.Length;
            var score = 0;
            var stringLength = stringToSearchIn.Length;
            var isStartOfWord = false;
            var wasPreviousCharacterUpper = false;
            // Starts true so the first character of the string counts as following a separator and
            // can earn the +10 bonus.
            var wasPreviousCharacterUnderscoreOrSpace = true;
            // The anchor variables hold the best-priority matched character of the current run and
            // its priority, which are added to the score when the run ends.
            char? startOfWordChar = null;
            char? startOfWordChar_Lower = null;
            int? startOfWordIndex = null;
            int currentWordPriority = 0;

            var wordPriorities = new List<int>();

            // Every character of the searched string is visited, even after the whole pattern has
            // matched, so trailing characters still cost 1 each.
            for (var i = 0; i < stringLength; i++)
            {
                // After the last pattern character has matched, the pattern character is null and
                // only the anchor comparisons can still match.
                var patternCharacter = patternIndex == patternLength ? (char?) null : pattern[patternIndex];

                var patternCharacterLower = patternCharacter == null ? (char?)null : char.ToLower((char)patternCharacter);
                var stringCharacter = stringToSearchIn[i];
                var stringCharacterLower = char.ToLower(stringCharacter);
                var stringCharacterUpper = char.ToUpper(stringCharacter);

                var foundMatchByCaseInsesitive = patternCharacter != null && patternCharacterLower == stringCharacterLower;
                // A character equal to the pending anchor's letter counts as matched without
                // moving the pattern forward.
                var foundMatchByCaseSensitive_ToLower = startOfWordChar != null && startOfWordChar_Lower == stringCharacterLower;
                var foundMatchByCaseSensitive_Original = foundMatchByCaseInsesitive && startOfWordChar != null;
                // True when the next pattern letter is the same as the anchor's letter.
                var wordChangedInString = startOfWordChar != null && patternCharacter != null && startOfWordChar_Lower == patternCharacterLower;

                // The pending anchor is added to the score and cleared when the next pattern
                // character matches or the pattern moves on to the anchor's letter; its index is
                // recorded.
                if (foundMatchByCaseSensitive_Original || wordChangedInString)
                {
                    score += currentWordPriority;
                    wordPriorities.Add((int)startOfWordIndex);

                    startOfWordChar_Lower = null;
                    startOfWordChar = null;
                    startOfWordIndex = null;
                    currentWordPriority = 0;
                }

                if (foundMatchByCaseInsesitive || foundMatchByCaseSensitive_ToLower)
                {
                    var priority = 0;
                    // Only the first pattern character pays for its offset: index 0 costs nothing,
                    // index 1 costs 3, and index 3 or later is capped at 9.
                    if (patternIndex == 0)
                    {
                        var penalty = Math.Max(-9, (i * -3));
                        score += penalty;
                    }

                    // +5 when the previous character also matched, rewarding adjacent runs.
                    if (isStartOfWord)
                        priority += 5;

                    // +10 right after a space or underscore, or at the very start of the string.
                    if (wasPreviousCharacterUnderscoreOrSpace)
                        priority += 10;

                    // wasPreviousCharacterUpper is set below when the previous character was a
                    // lowercase letter, so this +10 rewards a lowercase-to-uppercase boundary, as
                    // with the 'B' in "aB".
                    if (wasPreviousCharacterUpper && stringCharacter == stringCharacterUpper && stringCharacterLower != stringCharacterUpper)
                        priority += 10;

                    if (foundMatchByCaseInsesitive)
                        patternIndex++;

                    // A match with equal or higher priority becomes the new anchor, and replacing
                    // an existing anchor costs 1.
                    if (priority >= currentWordPriority) // founded new word starting point?
                    {
                        if (startOfWordChar_Lower != null) // change from other word
                            score += -1;

                        startOfWordChar = stringCharacter;
                        startOfWordChar_Lower = char.ToLower((char)startOfWordChar);
                        startOfWordIndex = i;
                        currentWordPriority = priority;
                    }

                    isStartOfWord = true;
                }
                else
                {
                    // A character that matches neither the pattern nor the anchor costs 1 and
                    // breaks the adjacent run.
                    score += -1; // penalty
                    isStartOfWord = false;
                }

                // Set when this character is a lowercase letter; characters without case leave it
                // false.
                wasPreviousCharacterUpper = stringCharacter == stringCharacterLower && stringCharacterLower != stringCharacterUpper;
                wasPreviousCharacterUnderscoreOrSpace = stringCharacter == '_' || stringCharacter == ' ';
            }
            // A pending anchor after the last character is still added to the score.
            if (startOfWordChar_Lower != null)
            {
                score += currentWordPriority;
                wordPriorities.Add((int)startOfWordIndex);
            }
            outScore = score;

            // The match succeeds only when every pattern character was consumed; the score is
            // returned either way.
            var result = patternIndex == patternLength;

            if (result) Console.WriteLine(
                $"FuzzyMatch > {pattern} > Score: {outScore}");


            return result;
        }

        /// <summary>
        /// Each ending is tested against the original source, not against the shortened result, so
        /// at most one ending is removed and the last matching one in the list wins. "file.tar.gz"
        /// with ".gz" and ".tar.gz" gives "file".
        /// </summary>
        public static string RemoveEnding(this string source, params string[] endings)
        {
            string result = source;

            if (endings.NotNullAndAny())
            {
                foreach (string ending in endings)
                {
                    // An ending equal to the whole string is not removed, so a non-empty text
                    // never becomes "" here.
                    if (source.EndsWith(ending, StringComparison.Ordinal) && source.Length > ending.Length)
                    {
                        result = source.Substring(0, source.Length - ending.Length);
                    }
                }
            }
            return result;
        }

        public static string Stringify(this object obj)
        {
            try
            {
                // Null gives "", and an exception thrown by an override of ToString is caught and
                // also gives "".
                return obj == null ? string.Empty : obj.ToString();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return string.Empty;
            }
        }
    }
}
