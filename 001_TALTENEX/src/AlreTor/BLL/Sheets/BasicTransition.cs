namespace AlreTor.BLL.Sheets
{
    /// <summary>
    /// How a sheet or menu leaves the screen.
    /// </summary>
    public enum BasicTransition
    {
        None,
        Slide
    }
}
