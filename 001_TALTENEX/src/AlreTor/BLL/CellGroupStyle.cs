namespace AlreTor.BLL
{
    /// <summary>
    /// Where a list cell sits in a visually grouped block of cells (rounded top, middle, rounded
    /// bottom), or None when it stands alone.
    /// </summary>
    public enum CellGroupStyle
    {
        None,
        Top,
        Middle,
        Bottom
    }
}
