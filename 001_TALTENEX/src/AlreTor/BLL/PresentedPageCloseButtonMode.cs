namespace AlreTor.BLL
{
    /// <summary>
    /// What the close button of a presented page does: close it, or submit and close.
    /// </summary>
    public enum PresentedPageCloseButtonMode
    {
        Close,
        Submit
    }
}
