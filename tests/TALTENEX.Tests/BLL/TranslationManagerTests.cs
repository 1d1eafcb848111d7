/*
 * Checks TranslationManager lookups by the current culture. In switches CurrentCulture for one
 * call and restores it in finally, so a failing lookup cannot leave other tests in the wrong
 * language.
 */
using System.Globalization;
using TALTENEX.Fodbold.BLL.Localization;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class TranslationManagerTests
    {
        static string In(string culture, Func<string> get)
        {
            var before = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo(culture);
            try { return get(); }
            finally { CultureInfo.CurrentCulture = before; }
        }

        [Fact]
        public void A_key_gives_the_text_of_the_current_language()
        {
            // Each test calls InitStrings itself before looking up any text.
            TranslationManager.InitStrings();
            Assert.Equal("Gem", In("da-DK", () => TranslationManager.Get("save")));
            Assert.Equal("Save", In("en-US", () => TranslationManager.Get("save")));
        }

        [Fact]
        public void An_unknown_key_falls_back_to_itself()
        {
            TranslationManager.InitStrings();
            // A key with no entry is returned as it is, not as an empty string.
            Assert.Equal("Aldersgruppe", In("da-DK", () => TranslationManager.Get("Aldersgruppe")));
        }

        [Fact]
        public void Combined_keys_read_as_one_phrase_and_literal_parts_stay_as_given()
        {
            TranslationManager.InitStrings();
            Assert.Equal("Gem ændringer", In("da-DK", () => TranslationManager.GetCombined("save", "changes")));
            // Keys are translated and joined with spaces into one phrase. A part that is not a
            // key, such as "(NEW!)", is passed through unchanged.
            Assert.Equal("Report match facts (NEW!)", In("en-US", () => TranslationManager.GetCombined("report", "matchfacts", "(NEW!)")));
        }
    }
}
