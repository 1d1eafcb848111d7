/*
 * Pairs one Danish text with its English counterpart. The constructor sets both, and both stay
 * writable afterwards.
 */
namespace TALTENEX.Fodbold.BLL.Localization
{
    public class TranslationStringItem
    {
        public string Danish { get; set; }
        public string English { get; set; }

        public TranslationStringItem(string danish, string english) {
            this.Danish = danish;
            this.English = english;
        }
        
    }
}
