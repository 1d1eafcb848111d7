/*
 * Maps a view model identifier name to the Danish page name read aloud by VoiceOver. Any
 * identifier not listed gets the generic app name.
 */
namespace TALTENEX.Fodbold.BLL.Utils
{
    public static class AccessibilityUtils
    {
        public static class VoiceOver
        {
            public static string GetPageName(string identifier)
            {
                switch(identifier)
                {
                    case nameof(ViewModelIdentifier.MyFootballMenu):
                        return "Min Fodbold";
                    case nameof(ViewModelIdentifier.Search):
                        return "Søg";
                    default:
                        return "TALTENEX Fodbold app";
                }
            }
        }
    }
}
