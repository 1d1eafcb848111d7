namespace AlreTor.BLL
{
    /// <summary>
    /// How a page is shown: pushed on the navigation stack, presented over it, or modal.
    /// </summary>
    public enum PagePresentationMode
    {
        Push,
        Present,
        Modal
    }
}
