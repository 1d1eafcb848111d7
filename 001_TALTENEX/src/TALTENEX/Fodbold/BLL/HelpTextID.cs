// The ids of the help pages the app opens by name (nameof(HelpTextID.X)).
namespace TALTENEX.Fodbold.BLL
{
    public enum HelpTextID
    {
        AppHOAccessInfo,
        AppKampKlarAccessClubAssignment,
        AppKampKlarAccessPlayer,
        AppKampKlarAccessNoAssignment
    }
}
