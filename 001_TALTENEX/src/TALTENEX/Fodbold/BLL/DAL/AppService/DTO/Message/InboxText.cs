using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    /// <summary>
    /// The inbox texts that received and sent messages share.
    /// </summary>
    internal static class InboxText
    {
        /// <summary>
        /// The HTML body as one line of plain text: tags become spaces, entities are decoded and
        /// runs of white space shrink to one space, e.g. "&lt;p&gt;Hej&amp;nbsp;alle&lt;/p&gt;" gives "Hej alle".
        /// </summary>
        public static string Summary(string html)
        {
            if (string.IsNullOrEmpty(html))
                return "";

            var text = Regex.Replace(html, "<[^>]*>", " ");
            text = WebUtility.HtmlDecode(text);
            return Regex.Replace(text, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Day and time the message came, e.g. "07.05.2025 14:30".
        /// </summary>
        public static string Received(DateTime created) => created.ToString("dd.MM.yyyy HH:mm");

        /// <summary>
        /// The first letters of the first and the last word, upper-cased: "Anna Marie Holm" gives
        /// "AH", "DBU" gives "D", a blank name gives "".
        /// </summary>
        public static string Initials(string name)
        {
            var words = (name ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";

            var initials = words[0].Substring(0, 1);
            if (words.Length > 1)
                initials += words.Last().Substring(0, 1);

            return initials.ToUpperInvariant();
        }
    }
}
