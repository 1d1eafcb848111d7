namespace TALTENEX.Fodbold.BLL.Utils
{
    /// <summary>
    /// Names of the pages that have their own spoken page name (AccessibilityUtils.VoiceOver.GetPageName
    /// matches a page's analytics name against these names).
    /// </summary>
    public enum ViewModelIdentifier
    {
        MyFootballMenu,
        Search
    }
}
