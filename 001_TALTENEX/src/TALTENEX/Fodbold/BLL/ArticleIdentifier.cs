// Names of the help articles the app opens by name (RequestHelpContent).
namespace TALTENEX.Fodbold.BLL
{
    public enum ArticleIdentifier
    {
        AppClubActivityGuide
    }
}
