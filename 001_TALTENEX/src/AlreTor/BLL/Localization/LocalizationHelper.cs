using System.Globalization;

namespace AlreTor.BLL.Localization
{
    /// <summary>
    /// The library's own button and dialog texts, in Danish when the current culture is Danish and
    /// in English otherwise. Each text is read at the moment it is asked for, so it follows the
    /// current culture.
    /// </summary>
    public class LocalizationHelper
    {
        public static LocalizationHelper SharedInstance { get; } = new LocalizationHelper();

        static bool IsDanish => CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "da";

        static string Text(string danish, string english) => IsDanish ? danish : english;

        public string Ok => Text("OK", "OK");
        public string Cancel => Text("Annuller", "Cancel");
        public string Yes => Text("Ja", "Yes");
        public string No => Text("Nej", "No");
        public string Save => Text("Gem", "Save");
        public string Retry => Text("Prøv igen", "Retry");
        public string Edit => Text("Rediger", "Edit");
        public string Delete => Text("Slet", "Delete");
        public string DeleteTheSeries => Text("Slet serien", "Delete the series");
        public string Continue => Text("Fortsæt", "Continue");
        public string Confirm => Text("Bekræft", "Confirm");
        public string Completed => Text("Fuldført", "Completed");
        public string Approve => Text("Godkend", "Approve");
        public string Denmark => Text("Danmark", "Denmark");
    }
}
