namespace TALTENEX.Fodbold.BLL
{
    /// <summary>
    /// Page names as the [Page] attributes of the screens give them, for page requests.
    /// </summary>
    public static partial class PageIdentifier
    {
        public const string HOEditTeamGroup = "HOEditTeamGroup";
        public const string PracticeMatchWishEditorPage = "PracticeMatchWishEditorPage";
    }
}
